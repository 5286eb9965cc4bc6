/*
 * Reloads the form from an existing smart floor group when the user commits a group choice. It
 * filters the stored floor records by group name, looks up the group's four support elements and
 * one live floor in the Revit document, and fills labels, text boxes, combo boxes and radio
 * buttons from the stored data. It then runs the calculation and selects the floors. Two button
 * handlers let the user pick a shared length parameter for floor width or panel length, creating a
 * throwaway floor in a sub-transaction when the project has none. The remaining handlers close the
 * form with a result, show help, or set _valueChanged while the form is in update mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Form = System.Windows.Forms.Form;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using AlvoNo.ElementUtils;
using AlvoNo.Utilities.AppDomainUtils;
using ConfigAppDomain = AlvoNo.Utilities.AppDomainUtils.ConfigAppDomain;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.Revit.SmartFloors.Functions;
using Ac;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Utilities;
using AlvoNo.Utilities.Extensions;
using AlvoNo.Revit.Extentions.Common.Controls.SortMarkClasses;

namespace AlvoNo.Revit.SmartFloors.Forms
{
    public partial class InsertSmartFloorsForm : Form, IF1Help
    {
        /*############################################################################################ EVENTS #########################################################################################################*/
        #region EVENTS
        private void ExistingGroupSelectionChahged()
        {
            // Nothing happens unless the form is in update mode and a group list, the full floor
            // list and a non-empty current group name all exist.
            if (_update == true)
            {
                if (_smartFloorsGroupForUpdate != null && _smartFloors != null && String.IsNullOrEmpty(_groupName) == false)
                {
                    // The TextChanged handler is detached while this method rewrites the combo box
                    // and fields, and it is attached again after SelectFloorsInProject, so these
                    // programmatic changes do not fire it.
                    this.comboBoxExistingGroups.TextChanged -= this.comboBoxExistingGroups_TextChanged;
                    // SelectedItem is read without a null check, so a committed selection must
                    // exist when this runs.
                    _groupName = comboBoxExistingGroups.SelectedItem.ToString();
                    _smartFloorsGroupForUpdate.Clear();
                    // The match ignores case because both sides are lowered, so a stored group
                    // "LEVEL 1 A" matches a selected "Level 1 a". The filter reads
                    // floorGeneralInformation on every record.
                    _smartFloorsGroupForUpdate = _smartFloors.Where(smFloor => smFloor.floorGeneralInformation.groupName.ToLower() == _groupName.ToLower()).ToList();
                    // The floor used for parameters and level is the first group member whose
                    // stored id still resolves in the document. Members deleted from the model are
                    // skipped, and if none resolve _selectedFloor stays null.
                    _selectedFloor = null;
                    for (int i = 0; i < _smartFloorsGroupForUpdate.Count; i++)
                    {
                        Element element = CollectorUtils.GetElement(_document, _smartFloorsGroupForUpdate[i].floorGeneralInformation.smartFloorId);
                        if (element != null)
                        {
                            _selectedFloor = element;
                            break;
                        }
                    }
                    if (_smartFloorsGroupForUpdate != null && _smartFloorsGroupForUpdate.Count > 0)
                    {
                        // Support ids come only from the first group member, so all members are
                        // treated as sharing the same base, end, layout-begin and layout-end
                        // supports.
                        ElementId ElementIdWallX0 = ElementIdWrapper.Create(_smartFloorsGroupForUpdate[0].originalSupports.originalBaseSupportId);
                        ElementId ElementIdWallX1 = ElementIdWrapper.Create(_smartFloorsGroupForUpdate[0].originalSupports.originalEndSupportId);
                        ElementId ElementIdWallY0 = ElementIdWrapper.Create(_smartFloorsGroupForUpdate[0].originalSupports.originalLayoutBeginingId);
                        ElementId ElementIdWallY1 = ElementIdWrapper.Create(_smartFloorsGroupForUpdate[0].originalSupports.originalLayoutEndId);
                        _originalSupportsInfo = _smartFloorsGroupForUpdate[0].originalSupports;
                        _baseSupport = CollectorUtils.GetElement(_document, ElementIdWallX0);
                        _endSupport = CollectorUtils.GetElement(_document, ElementIdWallX1);
                        _layoutBeginingSupport = CollectorUtils.GetElement(_document, ElementIdWallY0);
                        _layoutEndSupport = CollectorUtils.GetElement(_document, ElementIdWallY1);

                        // A support that no longer resolves sets _supportMissing. This method only
                        // sets the flag to true and never resets it.
                        if (_baseSupport == null || _endSupport == null || _layoutBeginingSupport == null || _layoutEndSupport == null)
                        {
                            _supportMissing = true;
                        }
                        toolStripStatusLabelInformation.Text = String.Empty;
                       
                        // End is the default position. A stored castInPlacePosition, if any,
                        // replaces it after the calculation near the end of the method.
                        radioButtonEnd.Checked = true;
                        //START INITIALIZE settings, labels, view, etc.
                        if (_layoutBeginingSupport != null && _layoutEndSupport != null)
                        {
                            // The parallel check needs both layout supports, so it is skipped when
                            // either one is missing.
                            CheckIfLocationLinesAreParrarel();
                        }

                        if (_isSmartFloor == true)
                        {
                            this.buttonDeleteGroup.Visible = true;
                        }
                        else
                        {
                            this.buttonDeleteGroup.Visible = false;
                        }

                        // File names are read once and cached in fileNames. The combo box is
                        // filled only when it is empty, so choosing another group does not add
                        // duplicate entries.
                        if (fileNames == null)
                        {
                            fileNames = DirectoryVoidSpacingsExtractor.GetFileNames();
                        }
                        if (this.comboBoxSlectVoidSpacing.Items.Count == 0)
                        {
                            foreach (string filename in fileNames)
                            {
                                this.comboBoxSlectVoidSpacing.Items.Add(filename);
                            }
                        }
                        if (this.comboBoxSlectVoidSpacing.Items.Count > 0)
                        {
                            // _selectedIndex must fall within the item range, or setting
                            // SelectedIndex throws.
                            this.comboBoxSlectVoidSpacing.SelectedIndex = _selectedIndex;
                        }

                        CheckForVoidSpacingCombobox();

                        this.textBoxNumberOfFloorsToInsert.Text = _number.ToString();
                        // Settings are reset to a fresh default set on each selection. The text
                        // boxes below show these defaults first, and the group's stored values
                        // override some of them afterwards.
                        settings = new Common.SettingsParameters(0.0, 0.0, 0.0, 0.0, 3.93700787401575, 39.3700787401575, 0.0);

                        if (_baseSupport != null)
                        {
                            // A support label is written only when its element resolves. A missing
                            // support leaves whatever text the label already had.
                            labelBaseSupportWallName.Text = _baseSupport.Name + ", ID " + _baseSupport.Id;
                        }
                        if (_endSupport != null)
                        {
                            labelEndSupportWallName.Text = _endSupport.Name + ", ID " + _endSupport.Id;
                        }
                        if (_layoutBeginingSupport != null)
                        {
                            labelBaseDirectionWallName.Text = _layoutBeginingSupport.Name + ", ID " + _layoutBeginingSupport.Id;
                        }
                        if (_layoutEndSupport != null)
                        {
                            labelEndFieldWallName.Text = _layoutEndSupport.Name + ", ID " + _layoutEndSupport.Id;
                        }
                        Autodesk.Revit.DB.View view = _document.ActiveView;
                        SetControls();
                        // Saving and loading settings, and _allSelected, require all four supports
                        // to resolve. If any one is missing, all three are turned off.
                        if (_baseSupport != null && _endSupport != null && _layoutBeginingSupport != null && _layoutEndSupport != null)
                        {
                            buttonSaveSettings.Enabled = true;
                            buttonLoadSettings.Enabled = true;
                            _allSelected = true;
                        }
                        else
                        {
                            buttonSaveSettings.Enabled = false;
                            buttonLoadSettings.Enabled = false;
                            _allSelected = false;
                        }
                        //END INITIALIZE settings, labels, view, etc.
                        textBoxWidth.Text = settings.panelWidth.CovertFromApiWithRoundingLengthOnly(_document).ToString();
                        textBoxInpositionBase.Text = settings.inpositionBaseWidth.CovertFromApiWithRoundingLengthOnly(_document).ToString();
                        textBoxInpositionEnd.Text = settings.inpositionEndWidth.CovertFromApiWithRoundingLengthOnly(_document).ToString();
                        textBoxInpositionDirection.Text = settings.inpositionDirectionWidth.CovertFromApiWithRoundingLengthOnly(_document).ToString();
                        textBoxInpositionField.Text = settings.inpositionFieldWidth.CovertFromApiWithRoundingLengthOnly(_document).ToString();
                        textBoxlFloorPanelMaxLength.Text = settings.panelLength.CovertFromApiWithRoundingLengthOnly(_document).ToString();
                        textBoxSmartFloorOffset.Text = settings.floorOffset.CovertFromApiWithRoundingLengthOnly(_document).ToString();
                        labelCurrentPanelWidth.Text = textBoxWidth.Text;
                        // Group-specific values are applied only when a live floor was found.
                        // Otherwise the defaults written just above stay in the boxes.
                        if (_selectedFloor != null && _smartFloorsGroupForUpdate != null && _smartFloorsGroupForUpdate.Count > 0)
                        {
                            _update = true;
                            // The four offset boxes and the width box are emptied so the loop
                            // below can treat an empty box as "not yet found".
                            textBoxInpositionBase.Text = string.Empty;
                            textBoxInpositionEnd.Text = string.Empty;
                            textBoxInpositionDirection.Text = string.Empty;
                            textBoxInpositionField.Text = string.Empty;
                            textBoxWidth.Text = string.Empty;

                            // Earlier void spacing state is cleared. _insertedVoidSpacingName is
                            // tested right after CheckForGroupVoidSpacings, so the void spacing
                            // type is set only when a name is present at that point.
                            if (_voidSpacingInstances != null)
                            {
                                _voidSpacingInstances.Clear();
                                _insertedVoidSpacingName = String.Empty;
                            }
                            checkBoxInserHolesPrecast.Checked = CheckForGroupVoidSpacings();

                            //set the void spacing type
                            if (!String.IsNullOrEmpty(_insertedVoidSpacingName))
                            {
                                SetVoidSpacingType();
                            }
                            SetPrecastFloorType();
                            SetCastInPlaseFloor();
                            // The offset comes from the floor's height-above-level parameter, but
                            // only when it stores a double. Otherwise the default offset from
                            // settings remains.
                            Parameter param = ParameterUtilsAc.GetParameter(_selectedFloor, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
                            if (param != null && param.StorageType == StorageType.Double)
                            {
                                textBoxSmartFloorOffset.Text = param.AsDouble().CovertFromApiWithRoundingLengthOnly(_document).ToString();
                            }
                            // The number of floors box is cleared when the walls were modified and
                            // the number is being remembered. The loop below also writes the
                            // number from each visited member while _rememberNumberOfFloors is
                            // true, and the last visited member's value wins.
                            bool changed = CheckIfWallWereModified();
                            if (changed == true && _rememberNumberOfFloors == true)
                            {
                                textBoxNumberOfFloorsToInsert.Text = string.Empty;
                            }
                            // Each empty box is filled from the first member with a nonzero offset
                            // for that side. For example, if member one has a base offset of 0 and
                            // member two has 0.5, the base box gets member two's 0.5 after
                            // conversion. Width is taken only from a member that is not cast in
                            // place.
                            foreach (Common.SmartFloor smartFloor in _smartFloorsGroupForUpdate)
                            {
                                if (smartFloor.baseSupport != null && Math.Abs(smartFloor.baseSupport.baseSupportOffset) > 0 && String.IsNullOrEmpty(this.textBoxInpositionBase.Text.Trim()))
                                {
                                    textBoxInpositionBase.Text = smartFloor.baseSupport.baseSupportOffset.CovertFromApiWithRoundingLengthOnly(_document).ToString();
                                }
                                if (smartFloor.endSupport != null && Math.Abs(smartFloor.endSupport.endSupportOffset) > 0 && String.IsNullOrEmpty(this.textBoxInpositionEnd.Text.Trim()))
                                {
                                    textBoxInpositionEnd.Text = smartFloor.endSupport.endSupportOffset.CovertFromApiWithRoundingLengthOnly(_document).ToString();
                                }
                                if (smartFloor.layoutBeginingSupport != null && Math.Abs(smartFloor.layoutBeginingSupport.layoutBeginingOffset) > 0 && String.IsNullOrEmpty(this.textBoxInpositionDirection.Text.Trim()))
                                {
                                    textBoxInpositionDirection.Text = smartFloor.layoutBeginingSupport.layoutBeginingOffset.CovertFromApiWithRoundingLengthOnly(_document).ToString();
                                }
                                if (smartFloor.layoutEndSupport != null && Math.Abs(smartFloor.layoutEndSupport.layoutEndOffset) > 0 && String.IsNullOrEmpty(this.textBoxInpositionField.Text.Trim()))
                                {
                                    textBoxInpositionField.Text = smartFloor.layoutEndSupport.layoutEndOffset.CovertFromApiWithRoundingLengthOnly(_document).ToString();
                                }
                                //Number
                                if (_rememberNumberOfFloors == true)
                                {
                                    if (smartFloor.floorGeneralInformation != null)
                                    {
                                        textBoxNumberOfFloorsToInsert.Text = smartFloor.floorGeneralInformation.numberOfFloors.ToString();
                                    }
                                }
                                if (smartFloor.floorGeneralInformation != null && smartFloor.floorGeneralInformation.castFloor == false && String.IsNullOrEmpty(this.textBoxWidth.Text.Trim()))
                                {
                                    textBoxWidth.Text = smartFloor.floorGeneralInformation.floorWidth.CovertFromApiWithRoundingLengthOnly(_document).ToString();
                                }
                                //exit
                                if (!String.IsNullOrEmpty(this.textBoxInpositionBase.Text.Trim()) && !String.IsNullOrEmpty(this.textBoxInpositionEnd.Text.Trim()) && !String.IsNullOrEmpty(this.textBoxInpositionDirection.Text.Trim()) && !String.IsNullOrEmpty(this.textBoxInpositionField.Text.Trim()) && !String.IsNullOrEmpty(this.textBoxWidth.Text.Trim()))
                                {
                                    // The loop stops early once all four offsets and the width
                                    // have values, so later members are not read.
                                    break;
                                }
                            }
                            //set the datafor unset textBox
                            if (String.IsNullOrEmpty(this.textBoxInpositionBase.Text.Trim()))
                            {
                                textBoxInpositionBase.Text = "0";
                            }
                            if (String.IsNullOrEmpty(this.textBoxInpositionEnd.Text.Trim()))
                            {
                                textBoxInpositionEnd.Text = "0";
                            }
                            if (String.IsNullOrEmpty(this.textBoxInpositionDirection.Text.Trim()))
                            {
                                textBoxInpositionDirection.Text = "0";
                            }
                            if (String.IsNullOrEmpty(this.textBoxInpositionField.Text.Trim()))
                            {
                                textBoxInpositionField.Text = "0";
                            }
                            // The level selection follows the live floor found earlier.
                            ChangeSelectedLevelByFloor(_selectedFloor);
                        }
                        // _calculate is raised before CalculationInvoke, which runs whether or not
                        // a group member was found.
                        if (_update == true)
                        {
                            _calculate = true;
                        }
                        CalculationInvoke();
                        // The stored position is compared in lower case against "begining", "end"
                        // and "middle". Any other value leaves End selected. _valueChanged is then
                        // overwritten with the wall-modification result, replacing a true set
                        // earlier in this run, for example by comboBoxLevel_SelectedIndexChanged.
                        if (_update == true && !String.IsNullOrEmpty(_originalSupportsInfo.castInPlacePosition) == true)
                        {
                            if (_originalSupportsInfo.castInPlacePosition.ToLower().Equals("begining"))
                            {
                                radioButtonBegining.Checked = true;
                            }
                            else if (_originalSupportsInfo.castInPlacePosition.ToLower().Equals("end"))
                            {
                                radioButtonEnd.Checked = true;
                            }
                            else if (_originalSupportsInfo.castInPlacePosition.ToLower().Equals("middle"))
                            {
                                radioButtonMiddle.Checked = true;
                            }
                            _valueChanged = CheckIfWallWereModified();
                        }
                    }
                    //START
                    SelectFloorsInProject();
                    this.comboBoxExistingGroups.TextChanged += this.comboBoxExistingGroups_TextChanged;
                    //END
                    try
                    {
                        // Any exception while setting the panel length label is swallowed, so it
                        // cannot stop the group load.
                        SetPanelLenghtLabel();
                    }
                    catch { }
                }
            }

        }

        /// <summary>
        /// A user-committed selection uses the same reload path as ExistingGroupSelectionChahged.
        /// Selection changes made in code do not raise this event.
        /// </summary>
        private void comboBoxExistingGroups_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ExistingGroupSelectionChahged();
        }

        private void buttonAdjustView_Click(object sender, EventArgs e)
        {
            // The form closes with OK, and ExitCode "AdjustView" marks this close apart from other
            // OK results. initLoad is cleared before closing.
            DialogResult = DialogResult.OK;
            ExitCode = "AdjustView";
            initLoad = false;
            Close();

        }

        /// <summary>
        /// Opens the help through ConfigAppDomain, in line with the IF1Help interface the form
        /// implements.
        /// </summary>
        public void OpenHelp(object sender, HelpEventArgs hlpevent)
        {
            ConfigAppDomain.ShowHelp();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes with Abort rather than Cancel as the dialog result.
            DialogResult = DialogResult.Abort;
            Close();
        }

        private void InsertSmartFloorsForm_ResizeBegin(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Lets the user pick a shared length parameter of the floor category as the width
        /// parameter. The parameter chooser needs a floor in the project, so one may be created
        /// first and deleted afterwards.
        /// </summary>
        private void buttonWidthParameterSelection_Click(object sender, EventArgs e)
        {
            try
            {
                //Create floor category instance and a dummy floor when the project has none
                SubTransaction subTransaction = new SubTransaction(_document);
                // The floor category serves two purposes: it is used to check whether any floors
                // exist and to limit the parameter chooser to floor parameters.
                Category category = _document.Settings.Categories.get_Item(BuiltInCategory.OST_Floors);
                Floor dummyFloor = null;
                List<Element> elements = CollectorUtils.GetElementsOfCategory(_document, category);
                // A dummy floor is created only when the project has no floors. If creation fails,
                // the sub-transaction is rolled back and dummyFloor stays null, so the chooser
                // still runs and the delete step is skipped.
                if (elements == null || (elements != null && elements.Count == 0))
                {
                    try
                    {
                        subTransaction.Start();
                        dummyFloor = FloorUtils.CreateDummyFloor(_document);
                        subTransaction.Commit();
                    }
                    catch
                    {
                        if (subTransaction.GetStatus() == TransactionStatus.Started || subTransaction.GetStatus() == TransactionStatus.Pending)
                        {
                            subTransaction.RollBack();
                        }
                    }
                }

                // The chooser runs in its own sub-transaction. Only a non-empty choice updates the
                // label and _widthParameterName, and an empty result keeps the previous choice.
                SubTransaction subTr = new SubTransaction(_document);
                try
                {
                    subTr.Start();
                    // Only shared parameters with a length spec are offered, and the dialog
                    // caption comes from a localized string.
                    string selectedParameter = InstaceTextParametersGetter.GetParameterOnlyShared(_uiApp.ActiveUIDocument.Document, category, String.Empty, SpecTypeId.Length, String.Empty, true, Ac.Mui.Localization.GetString("globalCaptionParameterWidth"));
                    if (!String.IsNullOrEmpty(selectedParameter))
                    {
                        labelWidthParameter.Text = selectedParameter;
                        _widthParameterName = selectedParameter;
                        subTr.Commit();
                    }
                    subTr.RollBack();

                }
                catch
                {
                    if (subTr.GetStatus() == TransactionStatus.Started || subTr.GetStatus() == TransactionStatus.Pending)
                    {
                        subTr.RollBack();
                    }
                }

                // The first sub-transaction object is started again to delete the dummy floor, so
                // the project ends without the temporary element whenever it was created.
                if (dummyFloor != null)
                {
                    try
                    {
                        subTransaction.Start();
                        DocumentUtils.DeleteElement(_document, dummyFloor);
                        subTransaction.Commit();
                    }
                    catch
                    {
                        if (subTransaction.GetStatus() == TransactionStatus.Started || subTransaction.GetStatus() == TransactionStatus.Pending)
                        {
                            subTransaction.RollBack();
                        }
                    }
                }

                // In update mode, reaching this point sets _valueChanged even when no parameter
                // was chosen.
                if (_update == true)
                {
                    _valueChanged = true;
                }
            }
            catch
            {
                // Any failure outside the inner try blocks clears both the label and the stored
                // width parameter name.
                labelWidthParameter.Text = String.Empty;
                _widthParameterName = String.Empty;
            }
        }

        private void labelPrecastFloorThickness_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Works the same way as the width parameter selection but stores the panel length
        /// parameter. The dialog caption here is the literal "Panel Length", not a localized
        /// string.
        /// </summary>
        private void buttonLenghtParameter_Click(object sender, EventArgs e)
        {
            try
            {
                //Create floor category instance and a dummy floor when the project has none
                SubTransaction subTransaction = new SubTransaction(_document);
                Category category = _document.Settings.Categories.get_Item(BuiltInCategory.OST_Floors);
                Floor dummyFloor = null;
                List<Element> elements = CollectorUtils.GetElementsOfCategory(_document, category);
                // As in the width handler, a dummy floor is created only when no floors exist, and
                // a failed creation is rolled back, leaving dummyFloor null.
                if (elements == null || (elements != null && elements.Count == 0))
                {
                    try
                    {
                        subTransaction.Start();
                        dummyFloor = FloorUtils.CreateDummyFloor(_document);
                        subTransaction.Commit();
                    }
                    catch
                    {
                        if (subTransaction.GetStatus() == TransactionStatus.Started || subTransaction.GetStatus() == TransactionStatus.Pending)
                        {
                            subTransaction.RollBack();
                        }
                    }
                }

                SubTransaction subTr = new SubTransaction(_document);
                try
                {
                    subTr.Start();
                    // Same chooser call as for width: shared floor parameters of length spec. Only
                    // a non-empty result replaces _lengthParameterName.
                    string selectedParameter = InstaceTextParametersGetter.GetParameterOnlyShared(_uiApp.ActiveUIDocument.Document, category, String.Empty, SpecTypeId.Length, String.Empty, true, "Panel Length");
                    if (!String.IsNullOrEmpty(selectedParameter))
                    {
                        labelLengthParameter.Text = selectedParameter;
                        _lengthParameterName = selectedParameter;
                        subTr.Commit();
                    }
                    subTr.RollBack();

                }
                catch
                {
                    if (subTr.GetStatus() == TransactionStatus.Started || subTr.GetStatus() == TransactionStatus.Pending)
                    {
                        subTr.RollBack();
                    }
                }

                // The temporary floor is deleted in a restarted sub-transaction, and a failed
                // delete is rolled back.
                if (dummyFloor != null)
                {
                    try
                    {
                        subTransaction.Start();
                        DocumentUtils.DeleteElement(_document, dummyFloor);
                        subTransaction.Commit();
                    }
                    catch
                    {
                        if (subTransaction.GetStatus() == TransactionStatus.Started || subTransaction.GetStatus() == TransactionStatus.Pending)
                        {
                            subTransaction.RollBack();
                        }
                    }
                }

                // In update mode, reaching this point sets _valueChanged even when no parameter
                // was chosen.
                if (_update == true)
                {
                    _valueChanged = true;
                }
            }
            catch
            {
                // Any failure outside the inner try blocks clears both the label and the stored
                // length parameter name.
                labelLengthParameter.Text = String.Empty;
                _lengthParameterName = String.Empty;
            }
        }

        /// <summary>
        /// Any level change in update mode marks the form as changed, including changes made by
        /// code such as ChangeSelectedLevelByFloor.
        /// </summary>
        private void comboBoxLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_update == true)
            {
                _valueChanged = true;
            }
        }
        #endregion
        /*###########################################################################################################################################################################################*/

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not when called from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
