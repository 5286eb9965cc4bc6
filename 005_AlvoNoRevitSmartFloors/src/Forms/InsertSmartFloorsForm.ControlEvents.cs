/*
 * Handles the control events of a WinForms dialog that inserts or updates groups of Revit floors.
 * Edits to the size and offset boxes are parsed and copied into the shared `settings` object,
 * either directly or through WriteValues, and most of them then call CalculationInvoke. In update
 * mode the handlers also raise the `_valueChanged`, `_layoutSupportChanged`, `_offsetChanged` and
 * `_onlyRename` flags that the rest of the form reads. Group-name edits are checked against
 * `_groupNames`, and a clash restores the previous name. Deleting a group removes its void
 * instances and floors in sub-transactions and then rebuilds the group combo box. Settings can be
 * saved to and loaded from an XML file, and the form's position and size are kept in static fields
 * between openings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ac.Mui;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Revit.SmartFloors.Common;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ADB = Autodesk.Revit.DB;
using UI = Autodesk.Revit.UI;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.Revit.SmartFloors.Functions;
using AlvoNo.ProgressBar;

namespace AlvoNo.Revit.SmartFloors.Forms
{
    public partial class InsertSmartFloorsForm : System.Windows.Forms.Form, AlvoNo.Revit.Extentions.Utilities.IF1Help
    {
        /// <summary>
        /// Fills `_levelsList` and `comboBoxLevel` in the same sorted order, so combo index i
        /// refers to `_levelsList[i]`. It assumes the document has at least one level, because it
        /// selects index 0 at the end.
        /// </summary>
        void GetLevels()
        {
            IList<Element> collLevels = (new FilteredElementCollector(this._document)).OfClass(typeof(Level)).ToElements();
            this._levelsList = new List<Level>();

            foreach (Element ele in collLevels)
            {
                // The collector is filtered with OfClass(Level), so each cast here yields a Level.
                this._levelsList.Add(ele as Level);
            }

            // Sorting happens before the combo box is filled, which keeps the combo order and the
            // list order the same.
            this._levelsList.Sort(new AlvoNo.ElementUtils.LevelListSorter());

            foreach (Level level in this._levelsList)
            {
                this.comboBoxLevel.Items.Add(level.Name);
            }

            this.comboBoxLevel.SelectedIndex = 0;
        }

        /// <summary>
        /// Copies each parsed text box into its `settings` field. A field is written only when its
        /// box is non-empty and the converter returns a value, so blank or unparsable input keeps
        /// the earlier value. Callers that pass false are ignored until `_calculationsOK` is true;
        /// passing true skips that gate.
        /// </summary>
        public void WriteValues(bool initialUpdate)
        {
            if (this._calculationsOK | initialUpdate)
            {
                // Each box is converted twice, once for the null check and once for the value. For
                // example, a width of "abc" gives null, so panelWidth stays as it was.
                if ((this.textBoxWidth.Text.Length > 0) && (this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxWidth.Text)!= null))
                    this.settings.panelWidth = (double)this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxWidth.Text);

                if ((this.textBoxlFloorPanelMaxLength.Text.Length > 0) && (this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxlFloorPanelMaxLength.Text) != null))
                    this.settings.panelLength = (double)this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxlFloorPanelMaxLength.Text);

                if ((this.textBoxInpositionBase.Text.Length > 0) && (this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxInpositionBase.Text) != null))
                    this.settings.inpositionBaseWidth = (double)this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxInpositionBase.Text);

                if ((this.textBoxInpositionEnd.Text.Length > 0) && (this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxInpositionEnd.Text) != null))
                    this.settings.inpositionEndWidth = (double)this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxInpositionEnd.Text);

                if ((this.textBoxInpositionDirection.Text.Length > 0) && (this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxInpositionDirection.Text) != null))
                    this.settings.inpositionDirectionWidth = (double)this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxInpositionDirection.Text);

                if ((this.textBoxInpositionField.Text.Length > 0) && (this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxInpositionField.Text) != null))
                    this.settings.inpositionFieldWidth = (double)this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxInpositionField.Text);

                if ((this.textBoxSmartFloorOffset.Text.Length > 0) && (this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxSmartFloorOffset.Text) != null))
                    this.settings.floorOffset = (double)this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxSmartFloorOffset.Text);
            }
        }

        /// <summary>
        /// Looks up the thickness through the combo's selected index. This relies on the combo
        /// items being in the same order as `_floorTypes` and on an item being selected.
        /// </summary>
        private void ComboBoxPrecastFloorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._update)
                this._valueChanged = true;

            this.labelPrecastFloorThickness.Text = (GeneralSmartFloorFuctions.GetFloorThicness(this._document, this._floorTypes[this.comboBoxPrecastFloorType.SelectedIndex]));

        }

        /// <summary>
        /// Uses the same `_floorTypes` list as the precast combo, so both combo boxes must list
        /// floor types in that one order.
        /// </summary>
        private void ComboBoxCastInPlaceFloortType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._update) this._valueChanged = true;

            this.labelCastFloorThickness.Text = (GeneralSmartFloorFuctions.GetFloorThicness(this._document, this._floorTypes[this.comboBoxCastInPlaceFloortType.SelectedIndex]));
        }

       
        /// <summary>
        /// The three alignment radio handlers are identical. WinForms raises CheckedChanged both on
        /// the button that loses the check and on the one that gains it, so a single switch runs
        /// CalculationInvoke twice.
        /// </summary>
        private void RadioButtonMiddle_CheckedChanged(object sender, EventArgs e)
        {
            if (this._update)
            {
                this._valueChanged = true;
                this._layoutSupportChanged = true;
            }

            // The label shows the raw text of the width box, even when that text does not parse.
            this.labelCurrentPanelWidth.Text = this.textBoxWidth.Text;

            this.CalculationInvoke();
        }

        private void RadioButtonBegining_CheckedChanged(object sender, EventArgs e)
        {
            if (this._update)
            {
                this._valueChanged = true;
                this._layoutSupportChanged = true;
            }

            this.labelCurrentPanelWidth.Text = this.textBoxWidth.Text;

            this.CalculationInvoke();
        }

        private void RadioButtonEnd_CheckedChanged(object sender, EventArgs e)
        {
            if (this._update)
            {
                this._valueChanged = true;
                this._layoutSupportChanged = true;
            }

            this.labelCurrentPanelWidth.Text = this.textBoxWidth.Text;

            this.CalculationInvoke();
        }

       
        /// <summary>
        /// Adds one to the floor count. Unparsable text counts as 0. The guard compares the value
        /// before the increment, so the count can reach `_maxNumberOfFloors` + 1; for example, with
        /// a maximum of 10, "10" becomes "11".
        /// </summary>
        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            if ((this.textBoxNumberOfFloorsToInsert.Text.Length > 0))
            {
                int floorNumber = 0;
                if (this.textConverterToNumber.ConvertToInt(this._document, this.textBoxNumberOfFloorsToInsert.Text) != null)
                    floorNumber = (int)this.textConverterToNumber.ConvertToInt(this._document, this.textBoxNumberOfFloorsToInsert.Text);

                if (floorNumber <= this._maxNumberOfFloors)
                {
                    this._number = floorNumber;
                    this._number++;

                    // Changing the text also raises TextBoxNumberOfFloorsToInsert_TextChanged,
                    // which runs the calculation too.
                    this.textBoxNumberOfFloorsToInsert.Text = this._number.ToString();
                    this.CalculationInvoke();
                }
            }
        }

        /// <summary>
        /// Takes one from the floor count. Unparsable text becomes -1 so the guard rejects it, and
        /// counting stops at 0. When the text becomes "0", the TextChanged handler skips its own
        /// calculation because 0 &lt; 1, so only the call here runs.
        /// </summary>
        private void ButtonDecrease_Click(object sender, EventArgs e)
        {
            if ((this.textBoxNumberOfFloorsToInsert.Text.Length > 0))
            {
                int floorNumber = -1;
                if (this.textConverterToNumber.ConvertToInt(this._document, this.textBoxNumberOfFloorsToInsert.Text) != null)
                    floorNumber = (int)this.textConverterToNumber.ConvertToInt(this._document, this.textBoxNumberOfFloorsToInsert.Text);

                if (floorNumber >= 1)
                {
                    this._number = floorNumber;
                    this._number--;

                    this.textBoxNumberOfFloorsToInsert.Text = this._number.ToString();
                    this.CalculationInvoke();
                }
            }
        }

        /// <summary>
        /// Marks a change in update mode. Only counts of 1 or more are stored in `_number` and
        /// trigger a calculation; empty, unparsable or zero input is left in the box unprocessed.
        /// </summary>
        private void TextBoxNumberOfFloorsToInsert_TextChanged(object sender, EventArgs e)
        {
            if (this._update)
                this._valueChanged = true;

            if ((this.textBoxNumberOfFloorsToInsert.Text.Length > 0))
            {
                int floorNumber = 0;
                if (this.textConverterToNumber.ConvertToInt(this._document, this.textBoxNumberOfFloorsToInsert.Text) != null)
                    floorNumber = (int)this.textConverterToNumber.ConvertToInt(this._document, this.textBoxNumberOfFloorsToInsert.Text);

                if (floorNumber >= 1)
                {
                    this._number = floorNumber;
                    // Writes the stored integer back to the box. When its string form differs from
                    // the typed text, this assignment raises the handler again.
                    this.textBoxNumberOfFloorsToInsert.Text = this._number.ToString();
                    this.CalculationInvoke();
                }
            }
        }

        private void TextBoxWidth_TextChanged(object sender, EventArgs e)
        {
            if (this._update)
                this._valueChanged = true;

            // A valid width resets `_number` to 0 and writes panelWidth directly, without the
            // `_calculationsOK` gate that WriteValues applies.
            if ((this.textBoxWidth.Text.Length > 0) && this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxWidth.Text) != null)
            { 
                this._number = 0;
                this.settings.panelWidth = (double)this.textConverterToNumber.ConvertToDouble(this._document, this.textBoxWidth.Text);
            }

            // The label and the calculation are updated even when the width text did not parse.
            this.labelCurrentPanelWidth.Text = this.textBoxWidth.Text;

            this.CalculationInvoke();
        }

        /// <summary>
        /// Saves the location and size in static fields, so the next instance of the form in the
        /// same session can reopen where this one closed.
        /// </summary>
        private void FormInsertSmartFloors_FormClosing(object sender, FormClosingEventArgs e)
        {
            InsertSmartFloorsForm.locationX = this.Location.X;
            InsertSmartFloorsForm.locationY = this.Location.Y;
            InsertSmartFloorsForm.formHeight = this.Height;
            InsertSmartFloorsForm.formWidth = this.Width;
        }

        /// <summary>
        /// Treats a stored X of 0 as "nothing saved" and falls back to (100, 100) with the designer
        /// size. A form that was closed with its left edge exactly at x = 0 is treated the same
        /// way.
        /// </summary>
        private void SetPosition()
        {
            if (InsertSmartFloorsForm.locationX != 0)
            {

                this.Location = new System.Drawing.Point(InsertSmartFloorsForm.locationX, InsertSmartFloorsForm.locationY);
                this.Size = new System.Drawing.Size(InsertSmartFloorsForm.formWidth, InsertSmartFloorsForm.formHeight);
            }
            else
            {
                this.Location = new System.Drawing.Point(100, 100);
            }
        }

        #region OffsetChanges
        /// <summary>
        /// Each inset handler flags `_offsetChanged`, pushes all box values through
        /// WriteValues(false), and recalculates. Because of that call, nothing is stored until
        /// `_calculationsOK` is true.
        /// </summary>
        private void TextBoxInpositionBase_TextChanged(object sender, EventArgs e)
        {
            this._offsetChanged = true;
            this.WriteValues(false);
            this.CalculationInvoke();

            if (this._update)
                this._valueChanged = true;
        }

        private void TextBoxInpositionEnd_TextChanged(object sender, EventArgs e)
        {
            this._offsetChanged = true;
            this.WriteValues(false);
            this.CalculationInvoke();

            if (this._update)
                this._valueChanged = true;
        }

        /// <summary>
        /// Direction and field insets also affect the layout supports, but only after `_isLoaded`,
        /// so values filled in while the form loads do not count as layout edits.
        /// </summary>
        private void TextBoxInpositionDirection_TextChanged(object sender, EventArgs e)
        {
            this._offsetChanged = true;
            this.WriteValues(false);
            this.CalculationInvoke();

            if (this._update)
            {
                this._valueChanged = true;

                if (this._isLoaded)
                    this._layoutSupportChanged = true;
            }
        }

        private void TextBoxInpositionField_TextChanged(object sender, EventArgs e)
        {
            this._offsetChanged = true;
            this.WriteValues(false);
            this.CalculationInvoke();

            if (this._update)
            {
                this._valueChanged = true;

                if (this._isLoaded)
                    this._layoutSupportChanged = true;
            }
        }

        /// <summary>
        /// The floor offset only updates settings. It neither recalculates nor sets
        /// `_offsetChanged`.
        /// </summary>
        private void TextBoxSmartFloorOffset_TextChanged(object sender, EventArgs e)
        {
            if (this._update)
                this._valueChanged = true;

            this.WriteValues(false);
        }
        #endregion OffsetChanges

        #region GroupIdChanges
        /// <summary>
        /// In insert mode a clashing name only triggers a warning and the typed text stays. In
        /// update mode a name that differs case-insensitively from `_groupName` sets `_onlyRename`,
        /// and a clash resets it and puts `_groupName` back.
        /// </summary>
        private void TextBoxSmartFloorGroupId_TextChanged(object sender, EventArgs e)
        {
            if (!_update)
            {
                if (this.textBoxSmartFloorGroupId.Text.Length > 0)
                {
                    if (CheckForExistingGroup(this.textBoxSmartFloorGroupId.Text))
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Ac.Mui.Localization.GetString("messageGroupExist"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            else
            {
                if (this.textBoxSmartFloorGroupId.Text.Length > 0)
                {
                    // Once `_onlyRename` is set, this handler does not clear it when the original
                    // name is typed again; only a clash below resets it.
                    if (this._update && !this._groupName.ToLower().Equals(this.textBoxSmartFloorGroupId.Text.ToLower()))
                        this._onlyRename = true;

                    if (CheckForExistingGroup(this.textBoxSmartFloorGroupId.Text))
                    {
                        ProgressUtilities.Hide();
                        this._onlyRename = false;
                        MessageBox.Show(Ac.Mui.Localization.GetString("messageGroupExist"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // Restoring the name raises this handler again. That pass does not set
                        // `_onlyRename`, because the text now equals `_groupName`, so the check
                        // returns false and the handler does not loop.
                        this.textBoxSmartFloorGroupId.Text = this._groupName;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the candidate name is already in `_groupNames`. It reads the candidate
        /// from the group-id text box, or from the combo text when that box is empty. Nothing is
        /// checked, and false is returned, when no floors are loaded or no names are known.
        /// </summary>
        private bool CheckForExistingGroup(string groupId)
        {
            // The four cases reduce to: not in update mode, or `_onlyRename`, or `_valueChanged`.
            // So false is returned early only in update mode when neither flag is set.
            if ((!this._update) ||
                (this._update && this._onlyRename && !this._valueChanged) ||
                (this._update && this._onlyRename && this._valueChanged) ||
                (this._update && !this._onlyRename && this._valueChanged))
            {
                bool exists = false;

                if (_smartFloors != null && _smartFloors.Count > 0)
                {
                    if (this._groupNames != null && this._groupNames.Count > 0)
                    {
                        string groupName = string.Empty;

                        if (!string.IsNullOrEmpty(this.textBoxSmartFloorGroupId.Text))
                            groupName = this.textBoxSmartFloorGroupId.Text;
                        else if (!string.IsNullOrEmpty(this.comboBoxExistingGroups.Text))
                            groupName = this.comboBoxExistingGroups.Text;

                        // The two halves joined by OR are the same test. It passes for a non-empty
                        // name in insert mode, or in rename mode when the name differs from
                        // `_groupName`. For example, with `_groupName` "A" and candidate "B" that
                        // is already listed, the method returns true.
                        if (!string.IsNullOrEmpty(groupName) && ((!this._update) || (this._update && this._onlyRename && !this._groupName.ToLower().Equals(groupName.ToLower()))) ||
                            (!string.IsNullOrEmpty(groupName) && ((!this._update) || (this._update && this._onlyRename && !this._groupName.ToLower().Equals(groupName.ToLower())))))
                        {
                            if (this._groupNames.Contains(groupName))
                                exists = true;
                        }
                    }
                }

                return exists;
            }
            return false;
        }
        #endregion GroupIdChanges

        #region VoidSpacingChanges

        /// <summary>
        /// Keeps the chosen void-spacing index in `_selectedIndex` for use elsewhere in the form.
        /// </summary>
        private void comboBoxSlectVoidSpacing_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._update)
                this._valueChanged = true;

            this._selectedIndex = this.comboBoxSlectVoidSpacing.SelectedIndex;
        }

        /// <summary>
        /// Marks the change in update mode and leaves the state of the spacing combo box to
        /// CheckForVoidSpacingCombobox.
        /// </summary>
        private void CheckBoxInserHolesPrecast_CheckedChanged(object sender, EventArgs e)
        {
            if (this._update)
                this._valueChanged = true;

            this.CheckForVoidSpacingCombobox();
        }

        #endregion VoidSpacingChanges

        #region ButtonEvents
        /// <summary>
        /// Shows a marquee progress bar around the deletion. It hides the bar afterwards only if
        /// DeleteExistingGroup has not already hidden it.
        /// </summary>
        private void buttonDeleteGroup_Click(object sender, EventArgs e)
        {
            Progress.Show(Ac.Mui.Localization.GetString("messageBoxCaptionProcessingData"), true, false);
            Progress.SetComment(Ac.Mui.Localization.GetString("messageDeletingGroupSlabs"));
            Progress.ProgressMargue();

            this.DeleteExistingGroup(true);

            if (Progress.IsShown)
                Progress.Hide();
        }
        
        /// <summary>
        /// Deletes the group's void instances and then its floors, each in its own SubTransaction.
        /// The Revit API allows a SubTransaction only inside an open Transaction, so the caller
        /// must have one running. When `deleteGroup` is true, the group's records and name are also
        /// removed and the group combo box is rebuilt.
        /// </summary>
        private void DeleteExistingGroup(bool deleteGroup)
        {
            SubTransaction trans2 = null;

            if (this._voidSpacingInstances != null && this._voidSpacingInstances.Size > 0)
            {
                try
                {
                    trans2 = new SubTransaction(this._document);

                    if (trans2.Start() == TransactionStatus.Started)
                    {
                        AlvoNo.ElementUtils.DocumentUtils.DeleteElement(this._document, this._voidSpacingInstances);

                        // The void set is cleared only after a successful commit. If the deletion
                        // fails, the set keeps its elements and an error message is shown.
                        trans2.Commit();
                        if (this._voidSpacingInstances != null)
                            this._voidSpacingInstances.Clear();
                    }
                }
                catch
                {
                    trans2.RollBack();
                    if (Progress.IsShown)
                        Progress.Hide();

                    MessageBox.Show(Ac.Mui.Localization.GetString("messageErrorWhileDeletingFloors"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            ElementSet floorsToDelete = new ElementSet();

            // Floors are looked up by their stored element ids. Ids that no longer resolve in the
            // document are skipped.
            if (this._smartFloorsGroupForUpdate != null && this._smartFloorsGroupForUpdate.Count > 0)
            {
                foreach (SmartFloor floor in this._smartFloorsGroupForUpdate)
                {
                    long floorId = floor.floorGeneralInformation.smartFloorId;

                    Element ele = AlvoNo.ElementUtils.CollectorUtils.GetElement(this._document, floorId);

                    if (ele != null)
                        floorsToDelete.Insert(ele);
                }
            }

            if (floorsToDelete != null && floorsToDelete.Size > 0)
            {
                try
                {
                    trans2 = new SubTransaction(this._document);

                    if (trans2.Start() == TransactionStatus.Started)
                    {
                        AlvoNo.ElementUtils.DocumentUtils.DeleteElement(this._document,floorsToDelete);
                        trans2.Commit();
                        this._document.Regenerate();
                    }
                    if (Progress.IsShown)
                        Progress.Hide();

                    this.toolStripStatusLabelInformation.Text = Ac.Mui.Localization.GetString("messageDeleted");
                }
                catch
                {
                    trans2.RollBack();
                    if (Progress.IsShown)
                        Progress.Hide();

                    MessageBox.Show(Ac.Mui.Localization.GetString("messageErrorWhileDeletingFloors"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            if (deleteGroup)
            {
                // The combo's TextChanged handler is detached while the items are rebuilt, so
                // refilling the list does not run the rename checks.
                this.comboBoxExistingGroups.TextChanged -= new System.EventHandler(comboBoxExistingGroups_TextChanged);
                // Removes every record whose group name matches `_groupName` case-insensitively.
                for (int j = 0; j < this._smartFloors.Count; j++)
                {
                    if (this._smartFloors[j].floorGeneralInformation.groupName.ToLower().Equals(this._groupName.ToLower()))
                    {
                        this._smartFloors.RemoveAt(j);
                        // Setting j to -1 makes the loop's j++ restart the scan at 0 after each
                        // removal. For example, [A, B, A] with group A goes to [B, A] and then to
                        // [B].
                        j = -1;
                    }
                }

                this._groupNames.Remove(this._groupName);
                this._groupNamesSorted.Clear();

                this._groupNamesSorted = this._groupNames.ToList();

                // The names are sorted with the default string ordering before the combo box is
                // refilled.
                this._groupNamesSorted = this._groupNamesSorted.OrderBy(k => k).ToList();

                this.comboBoxExistingGroups.Items.Clear();

                for (int i = 0; i < this._groupNamesSorted.Count; i++)
                    this.comboBoxExistingGroups.Items.Add(this._groupNamesSorted[i]);

                // `_deleting` stays true in the branch where the form closes. It is cleared, and
                // the handler reattached, only when groups remain.
                this._deleting = true;
                if (this.comboBoxExistingGroups.Items.Count > 0)
                {
                    this.comboBoxExistingGroups.SelectedIndex = 0;
                    this._deleting = false;
                    // Selecting the first remaining group loads it through
                    // ExistingGroupSelectionChahged.
                    this.ExistingGroupSelectionChahged();
                    this.comboBoxExistingGroups.TextChanged += new System.EventHandler(comboBoxExistingGroups_TextChanged);
                }
                else
                {
                    if (Progress.IsShown)
                        Progress.Hide();

                    MessageBox.Show(Ac.Mui.Localization.GetString("messageNoFloorsToModify"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // With no groups left, the dialog closes with OK.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            // Regenerates and refreshes the view whether or not anything was deleted.
            this._document.Regenerate();
            this._uidoc.RefreshActiveView();
        }

        /// <summary>
        /// Saves only after a successful calculation. WriteValues runs first so that `settings`
        /// matches the boxes, and any serialization error is shown in a message box.
        /// </summary>
        private void buttonSaveSettings_Click(object sender, EventArgs e)
        {
            if (this._calculationsOK)
            {
                this.WriteValues(false);

                try
                {
                    AlvoNo.Utilities.AppDomainUtils.ApplicationData.SerializeXml(this.settings, GlobalParameters.SmartFloorsDefaultValuesDataFile);
                }
                catch (Exception ex)
                {
                    ProgressUtilities.Hide();
                    MessageBox.Show(ex.Message, CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void buttonLoadSettings_Click(object sender, EventArgs e)
        {
            SettingsParameters settings = new SettingsParameters();

            try
            {
                // A missing or unreadable file, or a null result, falls through to the built-in
                // defaults below.
                settings = (SettingsParameters)AlvoNo.Utilities.AppDomainUtils.ApplicationData.DeserializeXml(settings.GetType(), GlobalParameters.SmartFloorsDefaultValuesDataFile);
            }
            catch
            {
                settings = null;
            }

            if (settings == null)
                settings = new SettingsParameters(0, 0, 0, 0, 3.93700787401575, 39.3700787401575, 0);

            // Each value is converted from Revit API length into the document's display units and
            // rounded to one decimal. Every Text assignment raises that box's TextChanged handler,
            // so flags and calculations run several times before the final WriteValues and
            // CalculationInvoke. The rounded text is what WriteValues reads back, so a stored
            // 1234.56 in display units comes back as 1234.6.
            this.textBoxWidth.Text = Math.Round(settings.panelWidth.Document_Length_DUT_FromApi(this._document, -1), 1).ToString();
            this.textBoxInpositionBase.Text = Math.Round(settings.inpositionBaseWidth.Document_Length_DUT_FromApi(this._document, -1), 1).ToString();
            this.textBoxInpositionEnd.Text = Math.Round(settings.inpositionEndWidth.Document_Length_DUT_FromApi(this._document, -1), 1).ToString();
            this.textBoxInpositionDirection.Text = Math.Round(settings.inpositionDirectionWidth.Document_Length_DUT_FromApi(this._document, -1), 1).ToString();

            // The field inset is loaded only while its box is enabled; otherwise the box keeps its
            // current value.
            if (this.textBoxInpositionField.Enabled)
                this.textBoxInpositionField.Text = Math.Round(settings.inpositionFieldWidth.Document_Length_DUT_FromApi(this._document, -1), 1).ToString();
            this.textBoxlFloorPanelMaxLength.Text = Math.Round(settings.panelLength.Document_Length_DUT_FromApi(this._document, -1), 1).ToString();
            this.textBoxSmartFloorOffset.Text = Math.Round(settings.floorOffset.Document_Length_DUT_FromApi(this._document, -1), 1).ToString();

            this.WriteValues(false);
            this.CalculationInvoke();

            if (this._update)
                this._valueChanged = true;
        }

        #endregion ButtonEvents

        private void buttonRename_Click(object sender, EventArgs e)
        {

        }  
        #region antiRecursion

        /// <summary>
        /// Runs the same rename check as the group-id box for edits typed into the combo box. It is
        /// ignored outside update mode, during deletion, and for blank text.
        /// </summary>
        private void comboBoxExistingGroups_TextChanged(object sender, EventArgs e)
        {
            if (this._update && !this._deleting && this.comboBoxExistingGroups.Text.Trim().Length > 0)
            {
                if (this._update && !this._groupName.ToLower().Equals(this.comboBoxExistingGroups.Text.ToLower()))
                    this._onlyRename = true;

                if (CheckForExistingGroup(this.comboBoxExistingGroups.Text))
                {
                    ProgressUtilities.Hide();
                    this._onlyRename = false;
                    MessageBox.Show(Ac.Mui.Localization.GetString("messageGroupExist"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // Detaches this handler while the selection and text are restored, so the
                    // restore does not re-enter this check. If `_groupName` is not in the list,
                    // IndexOf returns -1 and the selection is cleared before the text is set.
                    this.comboBoxExistingGroups.TextChanged -= new System.EventHandler(comboBoxExistingGroups_TextChanged);
                    this.comboBoxExistingGroups.SelectedIndex = this.comboBoxExistingGroups.Items.IndexOf(this._groupName);
                    this.comboBoxExistingGroups.Text = this._groupName;
                    this.comboBoxExistingGroups.TextChanged += new System.EventHandler(comboBoxExistingGroups_TextChanged);
                }
            }        
        }
        #endregion antiRecursion

        #region SelectFloorsInProject
        /// <summary>
        /// Selects the current group's floors in Revit and refreshes the view. Stored ids that no
        /// longer resolve are skipped, and nothing happens when none resolve. `_groupElements` is
        /// replaced on each call.
        /// </summary>
        private void SelectFloorsInProject()
        {
            if (this._smartFloorsGroupForUpdate != null && this._smartFloorsGroupForUpdate.Count > 0)
            {
                this._groupElements = new ElementSet();

                for (int i = 0; i < this._smartFloorsGroupForUpdate.Count; i++)
                {
                    Element ele = AlvoNo.ElementUtils.CollectorUtils.GetElement(this._document, this._smartFloorsGroupForUpdate[i].floorGeneralInformation.smartFloorId);

                    if (ele != null)
                        this._groupElements.Insert(ele);
                }

                if (this._groupElements.Size > 0)
                {
                    AlvoNo.ElementUtils.SelectionUtils.SelectElements(this._uidoc, this._groupElements, true);
                    this._document.Regenerate();
                    this._uidoc.RefreshActiveView();

                    // Zooms to the elements only while `_viewAdjusted` is false. This method never
                    // changes that flag.
                    if (!this._viewAdjusted)
                        this._uidoc.ShowElements(this._groupElements);

                    this._document.Regenerate();
                    this._uidoc.RefreshActiveView();
                }
            }
        }
        #endregion
    }
}
