/*
 * Handles the checks and layout refresh for the smart floor insertion dialog. It keeps four
 * support slots (base, end, layout beginning, layout end), and in update mode it compares them
 * with the geometry, type and thickness stored for the floor group being edited. It fills the
 * floor type, void spacing and level combo boxes from existing floors, supports and document
 * types. It keeps the four slots holding different elements. CalculationInvoke runs
 * CalculateLayout only once all four supports and a level are set, and CalculateLayout shows the
 * hole, count and lengths in labels. When the calculation or the support order fails while
 * updating, CalculateLayout reloads the stored original supports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Form = System.Windows.Forms.Form;
using Color = System.Drawing.Color;
using Autodesk.Revit.UI;

using AlvoNo.Revit.SmartFloors;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Revit.Extentions.Utilities;


using Ac.Mui;
using AlvoNo.ElementUtils;
using AlvoNo.ElementExtentions;
using AlvoNo.Geometry;
using AlvoNo.Revit.SmartFloors.Functions;
using AlvoNo.Utilities.Extensions;
using AlvoNo.Revit.UnitUtilities;
using Autodesk.Revit.DB.Structure;
using System.Drawing.Drawing2D;

namespace AlvoNo.Revit.SmartFloors.Forms
{
    public partial class InsertSmartFloorsForm : Form, IF1Help
    {
        // Check if supports were modified only in case of update
        //
        private bool CheckIfWallWereModified()
        {
            // Does its work only in update mode, with a non-empty group being updated and stored
            // original support data. In any other case it falls through to the final return false,
            // so a fresh insertion never reports modified supports.
            if (this._update && this._smartFloorsGroupForUpdate != null && this._smartFloorsGroupForUpdate.Count > 0 && this._originalSupportsInfo != null)
            {
                // When the stored info is not marked newFloors, the method reports a modification
                // at once and turns off remembering the floor count, without comparing any
                // geometry.
                if (this._originalSupportsInfo != null && !this._originalSupportsInfo.newFloors)
                {
                    this._rememberNumberOfFloors = false;
                    return true;
                }

                // Collects the result across all four support slots. Each check can only set it to
                // true, so a single changed support makes the whole method return true.
                Boolean wallWasModified = false;

                //Base Support
                if (this._baseSupport != null)
                {
                    // The helper fills the line through ref. Its two end points are then compared
                    // coordinate by coordinate with the stored originals for this slot.
                    Line line = null;
                    LayoutDistributionCalculations.GetLocationLineForSupport(this._baseSupport, ref line);
                    XYZ newPoint_1 = CurveUtils.GetEndPoint(line, 0);
                    XYZ newPoint_2 = CurveUtils.GetEndPoint(line, 1);

                    // Each coordinate has a 0.001 tolerance in API length units. For example, a
                    // stored X1 of 10.0000 and a new X1 of 10.0005 differ by 0.0005 and count as
                    // unchanged, while a new X1 of 10.002 counts as moved.
                    if (Math.Abs(newPoint_1.X - this._originalSupportsInfo.originalBaseSupportX1) > 0.001
                        || Math.Abs(newPoint_1.Y - this._originalSupportsInfo.originalBaseSupportY1) > 0.001
                        || Math.Abs(newPoint_1.Z - this._originalSupportsInfo.originalBaseSupportZ1) > 0.001
                        || Math.Abs(newPoint_2.X - this._originalSupportsInfo.originalBaseSupportX2) > 0.001
                        || Math.Abs(newPoint_2.Y - this._originalSupportsInfo.originalBaseSupportY2) > 0.001
                        || Math.Abs(newPoint_2.Z - this._originalSupportsInfo.originalBaseSupportZ2) > 0.001)
                    {
                        wallWasModified = true;
                    }

                    // Type and thickness are compared only when the support is a Wall. Any other
                    // support, such as framing, is judged on its location line alone.
                    if (this._baseSupport is Wall)
                    {
                        // IntOrLong turns the wall type id into a number that can be compared with
                        // the stored type id.
                        if ((this._baseSupport as Wall).WallType.Id.IntOrLong() != this._originalSupportsInfo.originalBaseSupportTypeId)
                        {
                            wallWasModified = true;
                        }

                        // Thickness is read from the wall width parameter and compared with the
                        // stored thickness, using the same 0.001 tolerance as the coordinates.
                        if (Math.Abs(SmartFloors.Common.Parameters.GetWallWidthByParam(this._baseSupport) - this._originalSupportsInfo.originalBaseSupportThickness) > 0.001)
                        {
                            wallWasModified = true;
                        }
                    }
                }
                //EndSupport
                if (this._endSupport != null)
                {
                    // Runs the same location, type and thickness checks as the base support,
                    // against the stored end-support values.
                    Line line = null;
                    LayoutDistributionCalculations.GetLocationLineForSupport(this._endSupport, ref line);
                    XYZ newPoint_1 = CurveUtils.GetEndPoint(line, 0);
                    XYZ newPoint_2 = CurveUtils.GetEndPoint(line, 1);

                    if (Math.Abs(newPoint_1.X - this._originalSupportsInfo.originalEndSupportX1) > 0.001
                        || Math.Abs(newPoint_1.Y - this._originalSupportsInfo.originalEndSupportY1) > 0.001
                        || Math.Abs(newPoint_1.Z - this._originalSupportsInfo.originalEndSupportZ1) > 0.001
                        || Math.Abs(newPoint_2.X - this._originalSupportsInfo.originalEndSupportX2) > 0.001
                        || Math.Abs(newPoint_2.Y - this._originalSupportsInfo.originalEndSupportY2) > 0.001
                        || Math.Abs(newPoint_2.Z - this._originalSupportsInfo.originalEndSupportZ2) > 0.001)
                    {
                        wallWasModified = true;
                    }

                    if (this._endSupport is Wall)
                    {
                        if ((this._endSupport as Wall).WallType.Id.IntOrLong() != this._originalSupportsInfo.originalEndSupportTypeId)
                        {
                            wallWasModified = true;
                        }

                        if (Math.Abs(SmartFloors.Common.Parameters.GetWallWidthByParam(this._endSupport) - this._originalSupportsInfo.originalEndSupportThickness) > 0.001)
                        {
                            wallWasModified = true;
                        }
                    }
                }
                //LayoutBegining
                if (this._layoutBeginingSupport != null)
                {
                    // Runs the same three checks for the layout beginning support. Unlike the base
                    // and end blocks, any change here also clears _rememberNumberOfFloors and sets
                    // _layoutSupportChanged, and other code reads both flags.
                    Line line = null;
                    LayoutDistributionCalculations.GetLocationLineForSupport(this._layoutBeginingSupport, ref line);
                    XYZ newPoint_1 = CurveUtils.GetEndPoint(line, 0);
                    XYZ newPoint_2 = CurveUtils.GetEndPoint(line, 1);

                    if (Math.Abs(newPoint_1.X - this._originalSupportsInfo.originalLayoutBeginingX1) > 0.001
                        || Math.Abs(newPoint_1.Y - this._originalSupportsInfo.originalLayoutBeginingY1) > 0.001
                        || Math.Abs(newPoint_1.Z - this._originalSupportsInfo.originalLayoutBeginingZ1) > 0.001
                        || Math.Abs(newPoint_2.X - this._originalSupportsInfo.originalLayoutBeginingX2) > 0.001
                        || Math.Abs(newPoint_2.Y - this._originalSupportsInfo.originalLayoutBeginingY2) > 0.001
                        || Math.Abs(newPoint_2.Z - this._originalSupportsInfo.originalLayoutBeginingZ2) > 0.001)
                    {
                        // remember number of floors turned off for start support
                        this._rememberNumberOfFloors = false;
                        this._layoutSupportChanged = true;
                        wallWasModified = true;
                    }

                    if (this._layoutBeginingSupport is Wall)
                    {
                        if ((this._layoutBeginingSupport as Wall).WallType.Id.IntOrLong() != this._originalSupportsInfo.originalLayoutBeginingTypeId)
                        {
                            // remember number of floors turned off for start support
                            this._rememberNumberOfFloors = false;
                            this._layoutSupportChanged = true;
                            wallWasModified = true;
                        }

                        if (Math.Abs(SmartFloors.Common.Parameters.GetWallWidthByParam(this._layoutBeginingSupport) - this._originalSupportsInfo.originalLayoutBeginingThickness) > 0.001)
                        {
                            // remember number of floors turned off for start support
                            this._rememberNumberOfFloors = false;
                            this._layoutSupportChanged = true;
                            wallWasModified = true;
                        }
                    }
                }
                //LayoutEnd
                if (this._layoutEndSupport != null)
                {
                    // Mirrors the layout beginning block for the layout end support, setting the
                    // same two flags on any change.
                    Line line = null;
                    LayoutDistributionCalculations.GetLocationLineForSupport(this._layoutEndSupport, ref line);
                    XYZ newPoint_1 = CurveUtils.GetEndPoint(line, 0);
                    XYZ newPoint_2 = CurveUtils.GetEndPoint(line, 1);

                    if (Math.Abs(newPoint_1.X - this._originalSupportsInfo.originalLayoutEndX1) > 0.001
                        || Math.Abs(newPoint_1.Y - this._originalSupportsInfo.originalLayoutEndY1) > 0.001
                        || Math.Abs(newPoint_1.Z - this._originalSupportsInfo.originalLayoutEndZ1) > 0.001
                        || Math.Abs(newPoint_2.X - this._originalSupportsInfo.originalLayoutEndX2) > 0.001
                        || Math.Abs(newPoint_2.Y - this._originalSupportsInfo.originalLayoutEndY2) > 0.001
                        || Math.Abs(newPoint_2.Z - this._originalSupportsInfo.originalLayoutEndZ2) > 0.001)
                    {
                        // remember number of floors turned off for end support
                        this._rememberNumberOfFloors = false;
                        this._layoutSupportChanged = true;
                        wallWasModified = true;
                    }
                    if (this._layoutEndSupport is Wall)
                    {
                        if ((this._layoutEndSupport as Wall).WallType.Id.IntOrLong() != this._originalSupportsInfo.originalLayoutEndTypeId)
                        {
                            // remember number of floors turned off for end support
                            this._rememberNumberOfFloors = false;
                            this._layoutSupportChanged = true;
                            wallWasModified = true;
                        }

                        if (Math.Abs(SmartFloors.Common.Parameters.GetWallWidthByParam(this._layoutEndSupport) - this._originalSupportsInfo.originalLayoutEndThickness) > 0.001)
                        {
                            // remember number of floors turned off for end support
                            this._rememberNumberOfFloors = false;
                            this._layoutSupportChanged = true;
                            wallWasModified = true;
                        }
                    }
                }

                // Reaches this point only in update mode with new floors. It is true if any slot
                // differed in location, or in wall type or thickness.
                return wallWasModified;
            }

            return false;
        }

        //Check if layout line of 2 walls are parallel
        private Boolean CheckIfLocationLinesAreParrarel()
        {
            // Hands the check to the shared geometry helper, passing only the two layout supports
            // and the application creation object. The base and end supports take no part.
            return AlvoNo.Revit.SmartFloors.Common.SmartFloorsGeometry.CheckIfLocationLinesAreParrarel(
                 this._appCreation,
                 this._layoutBeginingSupport, this._layoutEndSupport);
        }

        //Set Cast-InPlace Floor Type if not combobox is empty
        private void SetCastInPlaseFloor()
        {
            // Selects the cast-in-place combo entry matching the first cast floor in the update
            // group that resolves to a Floor whose name is listed. The break stops at that first
            // match, so later cast floors cannot override it. If nothing matches, the current
            // selection stays.
            if (this._smartFloorsGroupForUpdate != null && this._smartFloorsGroupForUpdate.Count > 0)
            {
                foreach (SmartFloor smartFloor in this._smartFloorsGroupForUpdate)
                {
                    if (smartFloor.floorGeneralInformation.castFloor)
                    {
                        Element element = CollectorUtils.GetElement(this._document, smartFloor.floorGeneralInformation.smartFloorId);

                        if (element != null && element is Floor)
                        {
                            String typeName = element.Name;

                            // The name is looked up among the type names that GetFloorTypes added
                            // to the combo. An empty name or a name not listed is skipped.
                            if (!String.IsNullOrEmpty(typeName) && this.comboBoxCastInPlaceFloortType.Items.IndexOf(typeName) >= 0)
                            {
                                this.comboBoxCastInPlaceFloortType.SelectedIndex = this.comboBoxCastInPlaceFloortType.Items.IndexOf(typeName);
                                break;
                            }
                        }
                    }
                }
            }
        }

        //Set Precast Floor Type if not combobox is empty
        private void SetPrecastFloorType()
        {
            // Mirrors SetCastInPlaseFloor for floors whose castFloor flag is false, and sets the
            // precast combo instead.
            if (this._smartFloorsGroupForUpdate != null && this._smartFloorsGroupForUpdate.Count > 0)
            {
                foreach (SmartFloor smartFloor in this._smartFloorsGroupForUpdate)
                {
                    if (!smartFloor.floorGeneralInformation.castFloor)
                    {
                        Element element = CollectorUtils.GetElement(this._document, smartFloor.floorGeneralInformation.smartFloorId);

                        if (element != null && element is Floor)
                        {
                            String typeName = element.Name;

                            if (!String.IsNullOrEmpty(typeName) && this.comboBoxPrecastFloorType.Items.IndexOf(typeName) >= 0)
                            {
                                this.comboBoxPrecastFloorType.SelectedIndex = this.comboBoxPrecastFloorType.Items.IndexOf(typeName);
                                break;
                            }
                        }
                    }
                }
            }
        }

        //Set Void spacing Type if combobox is not empty
        private void SetVoidSpacingType()
        {
            // Puts the void spacing name found by CheckForGroupVoidSpacings back into the combo by
            // looking it up among the combo's items. If the name is empty, the selection is left
            // alone.
            if (!String.IsNullOrEmpty(this._insertedVoidSpacingName) && this.comboBoxSlectVoidSpacing.Items.IndexOf(this._insertedVoidSpacingName) > 0)
            {
                this.comboBoxSlectVoidSpacing.SelectedIndex = this.comboBoxSlectVoidSpacing.Items.IndexOf(this._insertedVoidSpacingName);
            }
        }

        // Get existing void spacings
        //
        private Boolean CheckForGroupVoidSpacings()
        {
            //Get all Void Spacings Instances in model
            List<FamilyInstance> voidSpacingInst = VoidSpacingExtractor.GetVoidSpacesInstancec(this._document);

            // If the model has no void spacing instances, the method returns false at once. In
            // that case it touches neither _voidSpacingInstances nor the stored name.
            if (voidSpacingInst != null && voidSpacingInst.Count > 0)
            {
                //Find VoidSpacingInstance by name
                foreach (SmartFloor smartFloor in this._smartFloorsGroupForUpdate)
                {
                    // Each floor of the update group is resolved from its stored id. The resolved
                    // element is then used to find a matching void spacing symbol and instance
                    // among those collected.
                    ElementId floorId = ElementIdWrapper.Create((int)smartFloor.floorGeneralInformation.smartFloorId);
                    Element hostedElement = CollectorUtils.GetElement(this._document, floorId);

                    //Get VoidSpacingSymbol
                    FamilySymbol voidSymbol = VoidSpacingExtractor.FindAppropriateVoidSymbolForFloor(voidSpacingInst, (Floor)hostedElement);

                    //Get VoidSpacingInstance
                    FamilyInstance voidInstance = VoidSpacingExtractor.FindAppropriateVoidInstanceForFloor(voidSpacingInst, (Floor)hostedElement);

                    // Only matched instances are collected. The name is overwritten on each match,
                    // so the name of the last matching floor's instance is kept.
                    if (voidInstance != null)
                    {
                        this._voidSpacingInstances.Insert(voidInstance);

                        //Set void spacing type name                    
                        if (!String.IsNullOrEmpty(voidInstance.Name))
                        {
                            this._insertedVoidSpacingName = voidInstance.Name;
                        }
                    }
                }
            }
            else
            {
                return false;
            }

            // Returning true needs at least one collected instance and a non-empty name. This
            // method never clears _voidSpacingInstances, so instances added by earlier calls also
            // count toward Size.
            if (this._voidSpacingInstances != null && this._voidSpacingInstances.Size > 0 && !String.IsNullOrEmpty(this._insertedVoidSpacingName))
            {
                return true;
            }

            return false;
        }

        //Check for void spacing combobox if should be enabled - story #44573145
        private void CheckForVoidSpacingCombobox()
        {
            // Keeps the void spacing combo enabled exactly when the precast hole insertion
            // checkbox is ticked, and disabled otherwise.
            if (this.checkBoxInserHolesPrecast.Checked)
            {
                this.comboBoxSlectVoidSpacing.Enabled = true;
            }
            else
            {
                this.comboBoxSlectVoidSpacing.Enabled = false;
            }
        }

        /// <summary>
        /// Change level according to support level - if supports is in the same level than set the level combobox level too - to prevent changing of supports to cause the error because of the wrong level - when they are one level but the level is different than default
        /// </summary>
        private void ChangeSelectedLevel()
        {
            // Both base and end must be set. The base support is tested first, so when both are
            // structural framing the level comes from the base support.
            if (this._baseSupport != null && this._endSupport != null)
            {
                // Only a support in the structural framing category supplies the level. When both
                // supports are walls or other categories, the level combo is not changed.
                if (this._baseSupport.Category.Id.IntOrLong() == (int)BuiltInCategory.OST_StructuralFraming)
                {
                    ElementInfoCS supportProperties = new ElementInfoCS(this._baseSupport, true);
                    // The level name is looked up in the combo items. If it is missing, IndexOf
                    // gives -1, and assigning -1 to a ComboBox SelectedIndex clears the selection.
                    this.comboBoxLevel.SelectedIndex = this.comboBoxLevel.Items.IndexOf(supportProperties.Level);
                }
                else if (this._endSupport.Category.Id.IntOrLong() == (int)BuiltInCategory.OST_StructuralFraming)
                {
                    ElementInfoCS supportProperties = new ElementInfoCS(this._endSupport, true);
                    this.comboBoxLevel.SelectedIndex = this.comboBoxLevel.Items.IndexOf(supportProperties.Level);
                }
            }
        }

        /// <summary>
        /// Change level according to floor level - if supports is in the same level than set the level combobox level too - to prevent changing of supports to cause the error because of the wrong level - when they are one level but the level is different than default
        /// </summary>
        /// <param name="selectedFloor"></param>
        private void ChangeSelectedLevelByFloor(Element selectedFloor)
        {
            // Applies only to Floor elements. A null selection or an element of another type
            // leaves the level combo unchanged.
            if (selectedFloor != null && selectedFloor is Floor)
            {
                ElementInfoCS floorProperties = new ElementInfoCS(selectedFloor, true);
                this.comboBoxLevel.SelectedIndex = this.comboBoxLevel.Items.IndexOf(floorProperties.Level);
            }
        }

        /// <summary>
        /// Empties every support slot, and its label, that already holds the element just picked,
        /// so one element cannot fill two slots. The comparison is by element id, and the method
        /// returns true in every case.
        /// </summary>
        public Boolean CheckSelectedElementForDublicate(Element selectedElement)
        {
            Boolean supportTest = true;

            //reset supports that are the same as the selected element
            if (this._baseSupport != null && (this._baseSupport.Id == selectedElement.Id))
            {
                this._baseSupport = null;
                this.labelBaseSupportWallName.Text = String.Empty;
            }
            if (this._endSupport != null && (this._endSupport.Id == selectedElement.Id))
            {
                this._endSupport = null;
                this.labelEndSupportWallName.Text = String.Empty;
            }
            if (this._layoutBeginingSupport != null && (this._layoutBeginingSupport.Id == selectedElement.Id))
            {
                this._layoutBeginingSupport = null;
                this.labelBaseDirectionWallName.Text = String.Empty;
            }
            if (this._layoutEndSupport != null && (this._layoutEndSupport.Id == selectedElement.Id))
            {
                this._layoutEndSupport = null;
                this.labelEndFieldWallName.Text = String.Empty;
            }

            return supportTest;
        }

        /// <summary>
        /// Checks only once all four slots are filled. With any slot empty it returns true without
        /// comparing anything.
        /// </summary>
        private Boolean CheckForDublicatedSupports()
        {
            Boolean supportTest = true;

            if (this._baseSupport != null && this._endSupport != null && this._layoutBeginingSupport != null && this._layoutEndSupport != null)
            {
                // Taken together, the four branches compare every pair of the four support ids.
                // Any shared id sets the result to false.
                if (this._baseSupport.Id == this._endSupport.Id || this._baseSupport.Id == this._layoutBeginingSupport.Id || this._baseSupport.Id == this._layoutEndSupport.Id)
                {
                    supportTest = false;
                }
                else if (this._baseSupport.Id == this._endSupport.Id || this._endSupport.Id == this._layoutBeginingSupport.Id || this._endSupport.Id == this._layoutEndSupport.Id)
                {
                    supportTest = false;
                }
                else if (this._layoutBeginingSupport.Id == this._endSupport.Id || this._baseSupport.Id == this._layoutBeginingSupport.Id || this._layoutBeginingSupport.Id == this._layoutEndSupport.Id)
                {
                    supportTest = false;
                }
                else if (this._layoutEndSupport.Id == this._endSupport.Id || this._layoutEndSupport.Id == this._layoutBeginingSupport.Id || this._baseSupport.Id == this._layoutEndSupport.Id)
                {
                    supportTest = false;
                }

                if (!supportTest)
                {
                    // Hides the progress display before the modal warning is shown. The text comes
                    // from localization and the caption from the package display name.
                    ProgressUtilities.Hide();

                    System.Windows.Forms.MessageBox.Show(Localization.GetString("messageSelectDifferentSupports"),
                        CurrentPackage.Package.DisplayName,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }

            return supportTest;
        }

        /// <summary>
        /// Check calling calcualtion from group of methods separatelly
        /// </summary>
        void CalculationInvoke()
        {
            // Requires the level as well as all four supports. With any of the five missing, no
            // calculation runs and the labels keep their values.
            if (this._baseSupport != null && this._endSupport != null && this._layoutBeginingSupport != null && this._layoutEndSupport != null && this._level != null)
            {
                CalculateLayout();
            }
        }

        /// <summary>
        /// Calculate Layout if conditions are met
        /// </summary>
        void CalculateLayout()
        {
            // Runs for a new insertion, when _selectedFloor is null. When updating, it runs only
            // if _update and _calculate are both on and the supports are distinct. Because the
            // duplicate check is evaluated last, its warning appears only on that update path.
            if (this._selectedFloor == null || (this._update && this._calculate && this.CheckForDublicatedSupports()))
            {
                // Builds the starting-support key passed to the calculator from the radio buttons:
                // "begining", "end" or "middle". When no button is checked, it falls back to
                // "end".
                String startingSupport = String.Empty;

                //Get starting support
                if (radioButtonBegining.Checked)
                {
                    startingSupport = "begining";

                }
                else if (radioButtonEnd.Checked)
                {
                    startingSupport = "end";

                }
                else if (radioButtonMiddle.Checked)
                {
                    startingSupport = "middle";
                }
                else
                {
                    startingSupport = "end"; ;
                }

                if (this._levelsList != null && this._levelsList.Count > 0)
                {
                    // Takes the level from _levelsList at the combo's selected index, so the list
                    // must be in the same order as the combo items.
                    this._level = this._levelsList[this.comboBoxLevel.SelectedIndex];
                }

                //Insertion Support Information
                InsertionSupportInformation insertionSupportInformation = this.AssignInsertionInformation();

                LayoutDistributionCalculations layoutCalculations = new LayoutDistributionCalculations();

                // Stores the result in _calculationsOK. The calculator's getters for hole, counts,
                // lengths and floor information are read only when this succeeds.
                this._calculationsOK = layoutCalculations.CalculateDistributionForWall(this._uiApp,
                    startingSupport,
                    this._number,
                    insertionSupportInformation,
                    false,
                    this._offsetChanged,
                    this._isLoaded);

                if (this._calculationsOK)
                {
                    // A successful calculation can still report a bad support order. Only a good
                    // order leads to the display of results.
                    this._goodOrder = layoutCalculations.GetOrderOK;


                    if (this._goodOrder)
                    {
                        //Display hole to user
                        double value = layoutCalculations.GetHole.Document_Length_DUT_FromApi(this._document);
                        // _holeWidth keeps the converted hole width unrounded. The displayed value
                        // is rounded to 4 places for the colour test and to 2 places for the
                        // label.
                        this._holeWidth = value;
                        value = Math.Round(value, 4);


                        // Colour rule after rounding: a positive value below 0.001 (for example
                        // 0.0004) or a value below -0.001 (for example -0.25) turns the label red.
                        // Values such as 0, -0.0008 or 0.5 stay dark grey.
                        if (value > 0)
                        {
                            if (value < 0.001)
                                this.labelHole.BackColor = Color.Red;
                            else
                                this.labelHole.BackColor = Color.DarkGray;
                        }
                        else
                        {
                            if (value < -0.001)
                                this.labelHole.BackColor = Color.Red;
                            else
                                this.labelHole.BackColor = Color.DarkGray;
                        }

                        this.labelHole.Text = Math.Round(value, 2).ToString();



                        //Display number of smart floors that can be created along the supports and panel length
                        if (this._number == 0)
                        {
                            // With no count entered (_number is 0), the text box gets the maximum
                            // count if all floors were requested, and otherwise the calculator's
                            // count. _allSelected is cleared after one use.
                            if (this._allSelected)
                            {
                                this.textBoxNumberOfFloorsToInsert.Text = layoutCalculations.GetMaxNumberOfFloorsToInsert.ToString();
                                this._allSelected = false;
                            }
                            else
                            {
                                this.textBoxNumberOfFloorsToInsert.Text = layoutCalculations.GetNumberOfFloorsToInsert.ToString();
                            }

                        }

                        //Display offset number to user
                        if (this._offsetChanged)
                        {
                            // After an offset change, the count shown is refreshed from the
                            // calculator and the flag is cleared, so this happens once per change.
                            this.textBoxNumberOfFloorsToInsert.Text = layoutCalculations.GetNumberOfFloorsToInsert.ToString();
                            this._offsetChanged = false;
                        }

                        //Get max number of floors
                        this._maxNumberOfFloors = layoutCalculations.GetMaxNumberOfFloorsToInsert;

                        // label with length of layout in meters
                        this.labelFormulaLayputLength.Text = Math.Round(layoutCalculations.GetNumberOfFloorsToInsert * settings.panelWidth.Document_Length_DUT_FromApi(this._document), 2).ToString();

                        // The formula label above shows floor count times panel width, for example
                        // 5 floors of width 1.2 give 6. This label shows the calculator's measured
                        // layout length. Both are converted to document units and rounded to 2
                        // places.
                        this.labelLayoutLengthText.Text = Math.Round(layoutCalculations.GetLength.Document_Length_DUT_FromApi(this._document), 2).ToString();

                        // set the all floors info entrance
                        this._floorInformation = layoutCalculations.GetFloorInformation;

                        // Panel length is measured between the top and bottom points of the first
                        // floor. Any failure, including an empty point list, is swallowed and
                        // leaves the label as it was.
                        try
                        {
                            PointsCollector pointsCollector = new PointsCollector();

                            List<PointCollection> topBottomPoints = pointsCollector.GetTopBottomPoints(this._document, this._floorInformation, this._appCreation);
                            double lengthByBottomPoints = topBottomPoints[0].bottom.DistanceTo(topBottomPoints[0].top);

                            //Panel length
                            lengthByBottomPoints = lengthByBottomPoints.Document_Length_DUT_FromApi(this._document);
                            lengthByBottomPoints = Math.Round(lengthByBottomPoints, 2);
                            this.labelPanelLength.Text = lengthByBottomPoints.ToString();
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        //Message that supports are not ok and empty fields with warning
                        if (!this._update)
                        {
                            // New insertion with a bad order clears all four supports and labels
                            // so the user selects them again, and resets _goodOrder to true.
                            this._baseSupport = null;
                            this._endSupport = null;
                            this._layoutBeginingSupport = null;
                            this._layoutEndSupport = null;

                            this.labelBaseSupportWallName.Text = String.Empty;
                            this.labelEndSupportWallName.Text = String.Empty;
                            this.labelBaseDirectionWallName.Text = String.Empty;
                            this.labelEndFieldWallName.Text = String.Empty;

                            this._goodOrder = true;
                        }
                        else //if user is updating
                        {
                            //Get supports that are in updated element and dislay them to user
                            ElementId baseSupportId = ElementIdWrapper.Create(this._smartFloorsGroupForUpdate[0].originalSupports.originalBaseSupportId);
                            // Update with a bad order reloads the supports stored with the first
                            // floor of the group. A support that no longer resolves stays null,
                            // and its label keeps its old text.
                            ElementId endSupportId = ElementIdWrapper.Create(this._smartFloorsGroupForUpdate[0].originalSupports.originalEndSupportId);
                            ElementId layoutBeginingSupportId = ElementIdWrapper.Create(this._smartFloorsGroupForUpdate[0].originalSupports.originalLayoutBeginingId);
                            ElementId layoutEndSupportId = ElementIdWrapper.Create(this._smartFloorsGroupForUpdate[0].originalSupports.originalLayoutEndId);

                            //Get supports
                            this._baseSupport = CollectorUtils.GetElement(this._document, baseSupportId);
                            this._endSupport = CollectorUtils.GetElement(this._document, endSupportId);
                            this._layoutBeginingSupport = CollectorUtils.GetElement(this._document, layoutBeginingSupportId);
                            this._layoutEndSupport = CollectorUtils.GetElement(this._document, layoutEndSupportId);

                            //Display name and ids of supports
                            if (this._baseSupport != null)
                            {
                                // Label format is the element name, then ", ID ", then the id, for
                                // example "Basic Wall, ID 1234".
                                this.labelBaseSupportWallName.Text = this._baseSupport.Name + ", ID " + this._baseSupport.Id.ToString();
                            }
                            if (this._endSupport != null)
                            {
                                this.labelEndSupportWallName.Text = this._endSupport.Name + ", ID " + this._endSupport.Id.ToString();
                            }
                            if (this._layoutBeginingSupport != null)
                            {
                                this.labelBaseDirectionWallName.Text = this._layoutBeginingSupport.Name + ", ID " + this._layoutBeginingSupport.Id.ToString();
                            }
                            if (this._layoutEndSupport != null)
                            {
                                this.labelEndFieldWallName.Text = this._layoutEndSupport.Name + ", ID " + this._layoutEndSupport.Id.ToString();
                            }
                        }
                    }
                }
                else //if calculations are not ok
                {
                    //Message that supports are not ok and empty fields with warning
                    if (!this._update)
                    {
                        // A failed calculation on a new insertion clears all four supports and
                        // labels and shows the panel length as 0.
                        this._baseSupport = null;
                        this._endSupport = null;
                        this._layoutBeginingSupport = null;
                        this._layoutEndSupport = null;


                        this.labelBaseSupportWallName.Text = String.Empty;
                        this.labelEndSupportWallName.Text = String.Empty;
                        this.labelBaseDirectionWallName.Text = String.Empty;
                        this.labelEndFieldWallName.Text = String.Empty;
                        this.labelPanelLength.Text = "0";

                    }
                    else //if user is updating
                    {
                        // the layout panel extent can exceed the length of the wall - in that case the inposition widths are set to 0
                        if (layoutCalculations.LayoutBeginningOffsetError || layoutCalculations.LayoutEndOffsetError || layoutCalculations.StartOffsetError || layoutCalculations.EndOffsetError)
                        {
                            // Any one of the four offset errors zeroes all four inposition widths,
                            // in both settings and the text boxes, so none of them is left
                            // nonzero.
                            settings.inpositionDirectionWidth = 0;
                            this.textBoxInpositionDirection.Text = "0";
                            settings.inpositionFieldWidth = 0;
                            this.textBoxInpositionField.Text = "0";
                            settings.inpositionBaseWidth = 0;
                            this.textBoxInpositionBase.Text = "0";
                            settings.inpositionEndWidth = 0;
                            this.textBoxInpositionEnd.Text = "0";
                        }

                        //If Support order is not ok, reset supports and labels
                        if (!layoutCalculations.GetOrderOK)
                        {
                            // A bad order while updating clears the supports and labels. It also
                            // resets the count to 0 in the field and the text box, then calls
                            // ResetNumberOfFloors to refresh the count.
                            this._baseSupport = null;
                            this._endSupport = null;
                            this._layoutBeginingSupport = null;
                            this._layoutEndSupport = null;


                            this.labelBaseSupportWallName.Text = String.Empty;
                            this.labelEndSupportWallName.Text = String.Empty;
                            this.labelBaseDirectionWallName.Text = String.Empty;
                            this.labelEndFieldWallName.Text = String.Empty;


                            this._number = 0;
                            this.textBoxNumberOfFloorsToInsert.Text = "0";
                            this._goodOrder = true;

                            // refresh the number of supports required
                            ResetNumberOfFloors();
                        }

                        // On a wrong selection, _changedSupport is turned off and the supports are
                        // reloaded from the stored originals. The loop only looks for an entry
                        // with originalSupports and breaks after the first reload.
                        if (layoutCalculations._WrongSelection)
                        {
                            //
                            //error : wrong selection of a former support
                            this._changedSupport = false;

                            // then reset the supports to its initial value
                            if (this._smartFloorsGroupForUpdate != null && this._smartFloorsGroupForUpdate.Count > 0)
                            {
                                for (int i = 0; i < this._smartFloorsGroupForUpdate.Count; i++)
                                {
                                    if (this._smartFloorsGroupForUpdate[i] != null && this._smartFloorsGroupForUpdate[i].originalSupports != null)
                                    {
                                        ElementId baseSupportId = ElementIdWrapper.Create(this._smartFloorsGroupForUpdate[0].originalSupports.originalBaseSupportId);
                                        ElementId endSupportId = ElementIdWrapper.Create(this._smartFloorsGroupForUpdate[0].originalSupports.originalEndSupportId);
                                        ElementId layoutBeginingSupportId = ElementIdWrapper.Create(this._smartFloorsGroupForUpdate[0].originalSupports.originalLayoutBeginingId);
                                        ElementId layoutEndSupportId = ElementIdWrapper.Create(this._smartFloorsGroupForUpdate[0].originalSupports.originalLayoutEndId);

                                        //Get supports
                                        this._baseSupport = CollectorUtils.GetElement(this._document, baseSupportId);
                                        this._endSupport = CollectorUtils.GetElement(this._document, endSupportId);
                                        this._layoutBeginingSupport = CollectorUtils.GetElement(this._document, layoutBeginingSupportId);
                                        this._layoutEndSupport = CollectorUtils.GetElement(this._document, layoutEndSupportId);

                                        //Display name and ids of supports
                                        if (this._baseSupport != null)
                                        {
                                            this.labelBaseSupportWallName.Text = this._baseSupport.Name + ", ID " + this._baseSupport.Id.ToString();
                                        }
                                        if (this._endSupport != null)
                                        {
                                            this.labelEndSupportWallName.Text = this._endSupport.Name + ", ID " + this._endSupport.Id.ToString();
                                        }
                                        if (this._layoutBeginingSupport != null)
                                        {
                                            this.labelBaseDirectionWallName.Text = this._layoutBeginingSupport.Name + ", ID " + this._layoutBeginingSupport.Id.ToString();
                                        }
                                        if (this._layoutEndSupport != null)
                                        {
                                            this.labelEndFieldWallName.Text = this._layoutEndSupport.Name + ", ID " + this._layoutEndSupport.Id.ToString();
                                        }
                                        break;
                                    }
                                }
                            }
                        }

                        // panel length set over all smart floors in the _smartFloorsGroupForUpdate
                        try
                        {
                            // The update path on failure always ends by setting the panel length
                            // from the group. Any exception there is swallowed.
                            SetPanelLenghtLabel();
                        }
                        catch
                        {
                        }

                    }

                }
            }
        }

        /// <summary>
        /// Set panel length label by the smart floor with the smallest floor distance
        /// </summary>
        private void SetPanelLenghtLabel()
        {
            if (this._smartFloorsGroupForUpdate != null && this._smartFloorsGroupForUpdate.Count > 0)
            {
                // Picks the floor with the smallest floorDistance: with distances 3.0, 1.5 and
                // 2.0, the second floor's floorLength is used. The strict comparison keeps the
                // first of equal distances, and if no entry qualifies the label shows 0.
                double minFloorDistance = double.MaxValue;
                double panelLength = 0;

                for (int i = 0; i < this._smartFloorsGroupForUpdate.Count; i++)
                {
                    if (this._smartFloorsGroupForUpdate[i] != null
                        && this._smartFloorsGroupForUpdate[i].floorGeneralInformation != null
                        && this._smartFloorsGroupForUpdate[i].floorGeneralInformation.floorDistance < minFloorDistance)
                    {
                        minFloorDistance = this._smartFloorsGroupForUpdate[i].floorGeneralInformation.floorDistance;
                        panelLength = this._smartFloorsGroupForUpdate[i].floorGeneralInformation.floorLength;
                    }
                }

                //Panel length
                panelLength = panelLength.Document_Length_DUT_FromApi(this._document);
                panelLength = Math.Round(panelLength, 2);
                this.labelPanelLength.Text = panelLength.ToString();
            }
        }


        //Get Floor Types
        private void GetFloorTypes()
        {
            // Loads the document's floor types, drops foundation slabs, and fills both type combos
            // with the same names in the same order.
            List<Element> types = FloorUtils.FloorTypes(this._document);

            // _floorTypes is cleared only when non-empty. Once any type qualifies, Add below needs
            // it to be non-null.
            if (this._floorTypes != null && this._floorTypes.Count > 0)
            {
                this._floorTypes.Clear();
            }

            foreach (FloorType floorType in types)
            {
                //Skip foundation floor types
                if (!floorType.IsFoundationSlab)
                {
                    this._floorTypes.Add(floorType);

                    // A name is added to both combos only when neither has it, which keeps them in
                    // step. The combos are never cleared, so repeated calls do not add names
                    // twice.
                    if (!comboBoxPrecastFloorType.Items.Contains(floorType.Name) && !comboBoxCastInPlaceFloortType.Items.Contains(floorType.Name))
                    {
                        comboBoxPrecastFloorType.Items.Add(floorType.Name);
                        comboBoxCastInPlaceFloortType.Items.Add(floorType.Name);
                    }
                }
            }

            // Both combos start on their first type. SetCastInPlaseFloor and SetPrecastFloorType
            // can then change this to match the floors being updated, so those must run after this
            // method.
            this.comboBoxPrecastFloorType.SelectedIndex = 0;
            this.comboBoxCastInPlaceFloortType.SelectedIndex = 0;
        }

    }
}
