/*
 * Runs the insert-or-update dialog for grouped floors: it loads the form, reads the chosen
 * supports and settings, and keeps the data stored on existing floors in step with the group. On
 * load, one-time setup runs only while initLoad is true. Each support button records an ExitCode,
 * returns DialogResult.Yes and sets initLoad to false before closing, so that when the form
 * reopens the setup is skipped and the values already entered are kept. When an existing group is
 * updated, its field values come from the floors in _smartFloorsGroupForUpdate and are written
 * back through the schema's "SmartFloorInformation" field as serialized XML.
 */
using Autodesk.Revit.DB;
using Form = System.Windows.Forms.Form;
using System.Collections.Generic;
using System.IO;
using AlvoNo.ElementUtils;
using Autodesk.Revit.DB.ExtensibleStorage;
using System;
using System.Windows.Forms;
using AlvoNo.Revit.SmartFloors.Common;
using System.Linq;
using Autodesk.Revit.UI;
using AlvoNo.Revit.SmartFloors.Forms;
using Ac.Mui;
using AlvoNo.Geometry;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Utilities;
using AppDomainUtils = AlvoNo.Utilities.AppDomainUtils;
using AlvoNo.Utilities.Extensions;
using AlvoNo.Revit.SmartFloors.Functions;
using AlvoNo.Revit.SmartFloors.ExternalCommands;


namespace AlvoNo.Revit.SmartFloors.Forms
{
    public partial class InsertSmartFloorsForm : Form, Revit.Extentions.Utilities.IF1Help
    {

        #region Custom Methods       


        /// <summary>
        /// Renames existing group
        /// </summary>
        private void RenameGroup()
        {
            // Renames only when the text typed in the combo is not already a group name; otherwise
            // nothing changes.
            if (!CheckForExistingGroup(comboBoxExistingGroups.Text)) //check for existing group name
            {
                // The handler is detached so that clearing and refilling the combo below does not
                // trigger this rename path again. It is attached again at the end of the inner
                // block.
                comboBoxExistingGroups.TextChanged -= comboBoxExistingGroups_TextChanged;
                var sc = GeneralSmartFloorFuctions.SchemaForFloors(_document);
                // Every piece is required: the schema to read the entities, the floors of the
                // group being updated, the current group name and the in-memory list of all
                // floors.
                if (sc is not null && _smartFloorsGroupForUpdate != null && _smartFloorsGroupForUpdate.Count > 0 && !string.IsNullOrEmpty(_groupName) && _smartFloors != null && _smartFloors.Count > 0)
                {
                    // For each floor in the group, the new name is set on its in-memory object.
                    // The whole object is then serialized to XML and replaces the
                    // "SmartFloorInformation" field of that floor's entity.
                    for (int i = 0; i < _smartFloorsGroupForUpdate.Count; i++)
                    {
                        _smartFloorsGroupForUpdate[i].floorGeneralInformation.groupName = comboBoxExistingGroups.Text;
                        var floorInGroup = CollectorUtils.GetElement(_document, _smartFloorsGroupForUpdate[i].floorGeneralInformation.smartFloorId);
                        var ent = floorInGroup.GetEntity(sc);
                        var serializedData = Serializer.SerializeXml(_smartFloorsGroupForUpdate[i]);
                        ent.Set("SmartFloorInformation", serializedData);
                        floorInGroup.SetEntity(ent);
                    }
                    // Brings the form's full floor list in line with the renamed group, so later
                    // lookups by group name find these floors under the new name.
                    for (int j = 0; j < _smartFloors.Count; j++)
                    {
                        if (_groupName.ToLower().Equals(_smartFloors[j].floorGeneralInformation.groupName))
                        {
                            _smartFloors[j].floorGeneralInformation.groupName = comboBoxExistingGroups.Text;
                        }
                    }
                    // The status message is formatted with the number-of-floors text box value as
                    // its argument.
                    toolStripStatusLabelInformation.Text = string.Format(Ac.Mui.Localization.GetString("messageFloorsRenamed"), textBoxNumberOfFloorsToInsert.Text);
                    // The old name is replaced in the name set, and a sorted copy is rebuilt for
                    // display. For example, with names {"A", "C"}, renaming "C" to "B" gives the
                    // sorted list ["A", "B"].
                    _groupNames.Remove(_groupName);
                    _groupNames.Add(comboBoxExistingGroups.Text);
                    _groupNamesSorted.Clear();
                    _groupNamesSorted = _groupNames.ToList();
                    _groupNamesSorted = _groupNamesSorted.OrderBy(k => k).ToList();
                    _groupName = comboBoxExistingGroups.Text;
                    // The combo is refilled from the sorted list and reselects the new name. With
                    // ["A", "B"] and the new name "B", SelectedIndex becomes 1.
                    this.comboBoxExistingGroups.Items.Clear();
                    for (int i = 0; i < _groupNamesSorted.Count; i++)
                    {
                        this.comboBoxExistingGroups.Items.Add(_groupNamesSorted[i]);
                    }
                    this.comboBoxExistingGroups.SelectedIndex = this.comboBoxExistingGroups.Items.IndexOf(_groupName);
                    // Clears the rename-only flag once the rename has been stored.
                    _onlyRename = false;
                    comboBoxExistingGroups.TextChanged += comboBoxExistingGroups_TextChanged;
                }
            }
        }




        /// <summary>
        /// Resets number of floors in group
        /// </summary>
        private void ResetNumberOfFloors()
        {
            // Runs only when there is a group being updated and a full floor list to match it
            // against.
            if (_smartFloorsGroupForUpdate != null && _smartFloorsGroupForUpdate.Count > 0 && _smartFloors != null && _smartFloors.Count > 0)
            {
                var sc = GeneralSmartFloorFuctions.SchemaForFloors(_document);
                if (sc is not null)
                {
                    // These counts are zeroed only in memory. Stored data is rewritten by the loop
                    // below, for matching floors in _smartFloors.
                    for (int i = 0; i < _smartFloorsGroupForUpdate.Count; i++)
                    {
                        _smartFloorsGroupForUpdate[i].floorGeneralInformation.numberOfFloors = 0;
                    }

                    for (int j = 0; j < _smartFloors.Count; j++)
                    {
                        // Matching compares the current group name with the stored name,
                        // ignoring case.
                        if (_groupName.ToLower().Equals(_smartFloors[j].floorGeneralInformation.groupName.ToLower()))
                        {
                            // Each matching floor is zeroed, its element is fetched by id, and its
                            // entity field is replaced with the serialized object. A floor whose
                            // element or entity cannot be read or written is skipped, and the loop
                            // continues with the next floor.
                            try
                            {
                                _smartFloors[j].floorGeneralInformation.numberOfFloors = 0;
                                var floor = CollectorUtils.GetElement(_document, _smartFloors[j].floorGeneralInformation.smartFloorId);
                                var ent = floor.GetEntity(sc);
                                var serializedData = Serializer.SerializeXml(_smartFloors[j]);
                                ent.Set("SmartFloorInformation", serializedData);
                                floor.SetEntity(ent);
                            }
                            catch
                            {
                            }

                        }
                    }
                }
            }
        }



        /// <summary>
        /// Assigns insertion information
        /// </summary>
        /// <returns></returns>
        private InsertionSupportInformation AssignInsertionInformation()
        {
            // Gathers the selected supports, the imposition widths, offset and panel sizes from
            // settings, the level, the void option and both floor types into one object for the
            // insertion step. Both floor type combos must have a selection, because their
            // SelectedIndex values index _floorTypes directly.
            InsertionSupportInformation insertionInformation = new InsertionSupportInformation
            {
                baseSupport = _baseSupport,
                endSupport = _endSupport,
                layoutBeginingSupport = _layoutBeginingSupport,
                layoutEndSupport = _layoutEndSupport,
                baseImposition = this.settings.inpositionBaseWidth,
                endImposition = this.settings.inpositionEndWidth,
                layoutBeginingImposition = this.settings.inpositionDirectionWidth,
                layoutEndImposition = this.settings.inpositionFieldWidth,
                floorOffset =this.settings.floorOffset,
                level = _level,
                inserVoidSpaces = checkBoxInserHolesPrecast.Checked,
                precastFloorType = _floorTypes[comboBoxPrecastFloorType.SelectedIndex],
                castInPlaceFloorType = _floorTypes[comboBoxCastInPlaceFloortType.SelectedIndex],
                panelLength = this.settings.panelLength,
                panelWidth = this.settings.panelWidth,
                precastFloorThickness = labelPrecastFloorThickness.Text,
                numberOfFloors = _number,
            };


            // The parameter names are set only when they are non-empty, so an unset name leaves
            // the object's own default value in place.
            if(!string.IsNullOrEmpty(_widthParameterName))
            {
                insertionInformation.widthParameterName = _widthParameterName;
            }

            if (!string.IsNullOrEmpty(_lengthParameterName))
            {
                insertionInformation.lengthParameterName = _lengthParameterName;
            }


            return insertionInformation;
        }



       #endregion

        #region Window Events


        /// <summary>
        /// OK button event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The width and length parameter names are saved before the dialog closes with OK, so
            // the next opening can restore them.
            SaveSelectedParametersConfiguration();
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }


        private void SaveSelectedParametersConfiguration()
        {
            try
            {
                // Writes the current width and length parameter names to the configuration file in
                // application data. Any failure is ignored, so closing with OK still goes ahead.
                _parameterSettings = new WidthLengthParameterConfiguration();
                _parameterSettings.widthParameterName = _widthParameterName;
                _parameterSettings.lengthParameterName = _lengthParameterName;
                AppDomainUtils.ApplicationData.SerializeXml(_parameterSettings, GlobalParameters.ParameterConfigurationFile);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Button base support events, open dialog to select support
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonBaseSupport_Click(object sender, EventArgs e)
        {
            // In update mode, reopening to pick a support marks the group as changed.
            if (_update)
            {
                _valueChanged = true;
            }
            // Form values are written first, then the exit state is set. Yes together with
            // ExitCode tells the caller which support to pick. initLoad set to false makes the
            // next Load skip its one-time setup.
            WriteValues(false);
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
            ExitCode = "BaseSupport";
            initLoad = false;
            this.Close();
        }


        /// <summary>
        /// Button end support events, open dialog to select support
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonEndSupport_Click(object sender, EventArgs e)
        {
            // Same flow as the base support button, but with ExitCode "EndSupport".
            if (_update)
            {
                _valueChanged = true;
            }
            WriteValues(false);
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
            ExitCode = "EndSupport";
            initLoad = false;

            this.Close();
        }



        /// <summary>
        /// Button base direction support events, open dialog to select support
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonBaseDirection_Click(object sender, EventArgs e)
        {
            // A layout support also sets _layoutSupportChanged in update mode, in addition to
            // _valueChanged.
            if (_update)
            {
                _valueChanged = true;
                _layoutSupportChanged = true;
            }
            WriteValues(false);
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
            ExitCode = "BaseDirection";
            initLoad = false;
            this.Close();
        }


        /// <summary>
        /// Button end direction support events, open dialog to select support
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonEndPoint_Click(object sender, EventArgs e)
        {
            // Same flow as the base direction button, with ExitCode "EndPoint".
            if (_update)
            {
                _valueChanged = true;
                _layoutSupportChanged = true;
            }
            WriteValues(false);
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
            ExitCode = "EndPoint";
            initLoad = false;
            this.Close();
        }


        /// <summary>
        /// Form Load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormInsertSmartFloors_Load(object sender, EventArgs e)
        {
            SetPosition();

            // The saved parameter configuration is read only on the first load and only if no
            // settings object exists yet.
            if (initLoad && _parameterSettings == null)
            {
                LoadSelectedParametersConfiguration();
            }
            toolStripStatusLabelInformation.Text = string.Empty;
            // The parallel check needs both layout supports, so it is skipped until both have been
            // selected.
            if (_layoutBeginingSupport != null && _layoutEndSupport != null)
            {
                this.CheckIfLocationLinesAreParrarel();
            }

            // One-time setup: delete button visibility, void spacing list, floor count and default
            // settings.
            if (initLoad)
            {
                if (_isSmartFloor)
                {
                    this.buttonDeleteGroup.Visible = true;
                }
                else
                {
                    this.buttonDeleteGroup.Visible = false;
                }

                // The file name list is fetched once and then reused each time the form is
                // reopened.
                if (fileNames == null)
                {
                    fileNames = DirectoryVoidSpacingsExtractor.GetFileNames();
                }

                // Items are added only when the combo is empty, so reopening the form does not add
                // duplicates.
                if (comboBoxSlectVoidSpacing.Items.Count == 0)
                {
                    {
                        foreach (var item in fileNames)
                        {
                            comboBoxSlectVoidSpacing.Items.Add(item);
                        }
                    }
                }
                // With files present, the stored _selectedIndex is selected. With none, the void
                // option and its combo are disabled and their text is cleared.
                if (comboBoxSlectVoidSpacing.Items.Count > 0)
                {

                    comboBoxSlectVoidSpacing.SelectedIndex = _selectedIndex;
                }
                else
                {
                    checkBoxInserHolesPrecast.Enabled = false;
                    comboBoxSlectVoidSpacing.Text = "";
                    comboBoxSlectVoidSpacing.Enabled = false;
                }
                if (comboBoxSlectVoidSpacing.Items.Count > 0)
                {
                    this.CheckForVoidSpacingCombobox();
                }

                this.textBoxNumberOfFloorsToInsert.Text = _number.ToString();
                // Creates the default settings object that FillFromSettings reads further down in
                // this method, so this line must run before that call.
                settings = new SettingsParameters(0, 0, 0, 0, 3.93700787401575, 39.3700787401575, 0);             
            }

            // For a new insertion (no group to update), the support labels are filled from the
            // supports chosen so far.
            if (_smartFloorsGroupForUpdate == null || (_smartFloorsGroupForUpdate != null && _smartFloorsGroupForUpdate.Count == 0))
            {
                this.SetSelectedSupportsInformation();
            }

            var view = _document.ActiveView;
            // Levels are loaded only once. Reopenings keep the existing list and selection.
            if (initLoad && _levelsList == null)
            {
                this.GetLevels();
            }

            bool useLevelFromView = false;
            // In a floor plan view with an associated level, that level is preselected in the
            // combo when its name is found there at a position greater than 0.
            if (_document.ActiveView.ViewType == ViewType.FloorPlan && _document.ActiveView.GenLevel != null)
            {
                useLevelFromView = true;
                if (comboBoxLevel.Items.IndexOf( _document.ActiveView.GenLevel.Name) >0)
                {
                    this.comboBoxLevel.SelectedIndex = comboBoxLevel.Items.IndexOf(_document.ActiveView.GenLevel.Name);
                }
            }

            // This nested if has no braces. ChangeSelectedLevel runs only when the level did not
            // come from the view and both the base and end supports are set.
            if(!useLevelFromView)
            if (_baseSupport != null && _endSupport != null)
            {
                this.ChangeSelectedLevel();
            }
            // _level follows the combo selection whenever levels exist.
            if(_levelsList != null && _levelsList.Count > 0)
            {
                _level = _levelsList[comboBoxLevel.SelectedIndex];
            }

            this.SetControls();
            this.EnableDisableSaveSettingsAndNoteAllSelected();
            
            // Settings are copied into the text boxes before floor types are loaded, and the width
            // label mirrors the width field.
            if (initLoad)
            {
                this.FillFromSettings();
                this.GetFloorTypes();
                this.labelCurrentPanelWidth.Text = textBoxWidth.Text;
            }

            

            // Update mode: a floor was selected that belongs to an existing group.
            if (_selectedFloor != null && _smartFloorsGroupForUpdate != null && _smartFloorsGroupForUpdate.Count > 0)
            {
                _update = true;
                try
                {
                    this.SetPanelLenghtLabel();
                }
                catch
                {
                }
                // The five fields are cleared so that FillDataFieldsFromExistingSmartFloors fills
                // each one from the first floor in the group that has a non-zero value for it.
                this.textBoxInpositionBase.Text = string.Empty;
                this.textBoxInpositionEnd.Text = string.Empty;
                this.textBoxInpositionDirection.Text = string.Empty;
                this.textBoxInpositionField.Text = string.Empty;
                this.textBoxWidth.Text = string.Empty;

                // The void checkbox is set from the group's own void spacings rather than from the
                // one-time setup above.
                this.checkBoxInserHolesPrecast.Checked = CheckForGroupVoidSpacings();

                if(!string.IsNullOrEmpty(_insertedVoidSpacingName))
                {
                    SetVoidSpacingType();
                }

                this.SetPrecastFloorType();
                this.SetCastInPlaseFloor();

                // The offset field shows the selected floor's height above level, converted from
                // API units with rounding.
                Parameter smartFloorOffestParameter = _selectedFloor.GetParameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);

                if (smartFloorOffestParameter != null && smartFloorOffestParameter.StorageType == StorageType.Double)
                {
                    this.textBoxSmartFloorOffset.Text = smartFloorOffestParameter.AsDouble().CovertFromApiWithRoundingLengthOnly(_document).ToString();
                }


                if (this.CheckIfWallWereModified() && _rememberNumberOfFloors)
                {
                    this.textBoxNumberOfFloorsToInsert.Text = string.Empty;
                }

                // The loop stops once all five fields hold text. For example, if the first floor
                // has a base offset of 0 and an end offset of 0.2, and the second floor has a base
                // offset of 0.1, the end value comes from the first floor and the base value from
                // the second.
                foreach (var smart in _smartFloorsGroupForUpdate)
                {                    
                    this.FillDataFieldsFromExistingSmartFloors(smart);


                    if (!string.IsNullOrEmpty(textBoxInpositionBase.Text.Trim()) && !
                        string.IsNullOrEmpty(textBoxInpositionEnd.Text.Trim()) && !
                        string.IsNullOrEmpty(textBoxInpositionDirection.Text.Trim()) && !
                        string.IsNullOrEmpty(textBoxInpositionField.Text.Trim()) && !
                        string.IsNullOrEmpty(textBoxWidth.Text.Trim()))
                    {
                        break;
                    }                   
                }
                // Imposition fields that no floor filled are set to "0" before the values are
                // written.
                this.WriteZerosForEmptyInpositionFields();
                this.WriteValues(true);
                this.ChangeSelectedLevelByFloor(_selectedFloor);
                this.SelectFloorsInProject();
                _viewAdjusted = false;
            }

            // In update mode, the group id box is removed and calculation is enabled. For a new
            // insertion, the existing-groups combo is removed instead. In both cases one control
            // leaves the group-name layout, which is then reduced to a single column.
            if (_update)
            {
                this.textBoxSmartFloorGroupId.Dispose();
                _calculate = true;
            }
            else
            {
                this.comboBoxExistingGroups.Dispose();
            }

            tableLayoutGroupName.ColumnCount = 1;
            

            // The calculation runs before the support labels are refreshed, because the next
            // branch depends on _calculationsOK.
            this.CalculationInvoke();

            // If the calculation succeeded, the labels show the current supports. If it failed,
            // the supports are restored from the original ids stored on the group's first floor.
            if(_smartFloorsGroupForUpdate != null && _smartFloorsGroupForUpdate.Count > 0 && _calculationsOK)
            {
                this.SetSelectedSupportsInformation();
            }
            else if (_smartFloorsGroupForUpdate != null && _smartFloorsGroupForUpdate.Count > 0 && !_calculationsOK)
            {
                this.SetSelectedSupportsInformation(true);
            }
            if (_update)
            {
                this.SelectCastInPlacePositionOnUpdate();
            }
            _isLoaded = true;

            
            // Checks each floor of the group against its supports in the model.
            if(_smartFloorsGroupForUpdate != null && _smartFloorsGroupForUpdate.Count > 0)
            {                
                _listOfFloorsInfo = new List<SmartFloorUpdateInformation>();
                ExternalCommandUpdate.ExtractFloorsWithDifferentSupports(_document, _appCreation, _smartFloorsGroupForUpdate, _listOfFloorsInfo);
                if (_listOfFloorsInfo != null && _listOfFloorsInfo.Count > 0)
                {
                    
                    foreach (var item in  _listOfFloorsInfo)
                    {
                        if (item != null)
                        {
                            try
                            {
                                // && binds tighter than ||, so the check reads: (a base is stored
                                // but no longer exists) or the base changed or (an end is stored
                                // but no longer exists) or the end changed. Any of these marks the
                                // supports as changed. An entry that throws while being checked is
                                // skipped.
                                if (item.smartFloor.baseSupport != null && !item.baseExists || item.baseChanged || (item.smartFloor.endSupport != null && !item.endExists || item.endChanged))
                                {
                                    _changedSupport = true;
                                }
                            }
                            catch
                            {
                                
                            }                            
                        }
                    }
                }
            }

            // Re-armed at the end, so only a support button that sets it to false makes the next
            // Load skip setup.
            initLoad = true;
        }

        private void LoadSelectedParametersConfiguration()
        {           
            // This first instance only supplies the type for deserializing. If reading fails, the
            // settings become null and the rest of the method is skipped.
            _parameterSettings = new WidthLengthParameterConfiguration();
            try
            {
                _parameterSettings = (WidthLengthParameterConfiguration)AppDomainUtils.ApplicationData.DeserializeXml( _parameterSettings.GetType(), GlobalParameters.ParameterConfigurationFile);
            }
            catch
            {
                _parameterSettings = null;
            }

            if (_parameterSettings != null)
            {
                // The saved names are applied only when a floor in the document actually has
                // shared parameters with those names. If the document has no floors, a temporary
                // floor is created in a subtransaction so the check can still run, and it is
                // deleted afterwards.
                var sub = new SubTransaction(_document);
                var cat = _document.Settings.Categories[BuiltInCategory.OST_Floors];
                Floor temp = null;
                var floorsTemp = CollectorUtils.GetElementsOfCategory(_document, cat);

                if (floorsTemp is null || floorsTemp is not null && floorsTemp.Count == 0)
                {
                    try
                    {
                        sub.Start();                        
                        temp = FloorUtils.CreateDummyFloor(_document);
                        sub.Commit();                        
                    }
                    catch
                    {
                        // On failure, the subtransaction is rolled back only when it is Started or
                        // in Error, and temp stays null.
                        if (sub.GetStatus() == TransactionStatus.Started || sub.GetStatus() == TransactionStatus.Error)
                        {
                            sub.RollBack();
                        }                        
                    }
                }

                Parameter lengthParameter = null;
                Parameter widthParameter = null;
                
                // When a temporary floor exists, it becomes the only candidate to check.
                if(temp != null)
                {
                    floorsTemp = new List<Element>();
                    floorsTemp.Add(temp);
                }


                if (floorsTemp != null && floorsTemp.Count > 0)
                {                    
                    // Only the first non-null floor is checked, because the loop breaks after it.
                    foreach(var flo in floorsTemp)
                    {
                        if(flo != null)
                        {
                            widthParameter = flo.GetSharedParameterFromElementByName(_parameterSettings.widthParameterName);
                            lengthParameter = flo.GetSharedParameterFromElementByName(_parameterSettings.lengthParameterName);
                            break;
                        }
                    }
                }

                // Each name and its label are applied separately, so a saved width name can be
                // applied while a missing length name is left out, and the other way round.
                if (widthParameter != null)
                {
                    _widthParameterName = _parameterSettings.widthParameterName;
                    this.labelWidthParameter.Text = _widthParameterName;
                }

                if(lengthParameter != null)
                {
                    _lengthParameterName = _parameterSettings.lengthParameterName;
                    this.labelLengthParameter.Text = _lengthParameterName;
                }

                // The temporary floor is removed in its own subtransaction, with the same rollback
                // rule as when it was created.
                if (temp != null)
                {
                    sub.Start();
                    try
                    {
                        _document.DeleteElement(temp);
                        sub.Commit();
                    }
                    catch
                    {
                        if (sub.GetStatus() == TransactionStatus.Started || sub.GetStatus() == TransactionStatus.Error)
                        {
                            sub.RollBack();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// With onlyExisting false, each label shows "Name, ID &lt;id&gt;" for every support that
        /// is set; labels for unset supports are left as they are. With true, the supports are
        /// first reloaded from the original ids stored on the group's first floor, and the method
        /// then calls itself with false to refresh the labels.
        /// </summary>
        private void SetSelectedSupportsInformation(bool onlyExisting = false)
        {
            if (!onlyExisting)
            {
                if (_baseSupport != null)
                {
                    this.labelBaseSupportWallName.Text = _baseSupport.Name + ", ID " + _baseSupport.Id;
                }

                if (_endSupport != null)
                {
                    this.labelEndSupportWallName.Text = _endSupport.Name + ", ID " + _endSupport.Id;
                }

                if (_layoutBeginingSupport != null)
                {
                    this.labelBaseDirectionWallName.Text = _layoutBeginingSupport.Name + ", ID " + _layoutBeginingSupport.Id;
                }

                if (_layoutEndSupport != null)
                {
                    this.labelEndFieldWallName.Text =   _layoutEndSupport.Name + ", ID " + _layoutEndSupport.Id;
                }
            }
            else
            {
                if (_smartFloorsGroupForUpdate != null && _smartFloorsGroupForUpdate.Count > 0)
                {
                    ElementId baseSup = _smartFloorsGroupForUpdate[0].originalSupports.originalBaseSupportId.Create();
                    ElementId endSup = _smartFloorsGroupForUpdate[0].originalSupports.originalEndSupportId.Create();
                    ElementId directionSup = _smartFloorsGroupForUpdate[0].originalSupports.originalLayoutBeginingId.Create();
                    ElementId fieldSup = _smartFloorsGroupForUpdate[0].originalSupports.originalLayoutEndId.Create();

                    // The first floor's original support info is kept here.
                    // SelectCastInPlacePositionOnUpdate reads its castInPlacePosition later.
                    _originalSupportsInfo = _smartFloorsGroupForUpdate[0].originalSupports;
                    _baseSupport = CollectorUtils.GetElement(_document, baseSup);
                    _endSupport = CollectorUtils.GetElement(_document, endSup);
                    _layoutBeginingSupport = CollectorUtils.GetElement(_document, directionSup);
                    _layoutEndSupport = CollectorUtils.GetElement(_document, fieldSup);
                    this.SetSelectedSupportsInformation();
                }
            }

        }


        /// <summary>
        /// Fills form controls from settings
        /// </summary>
        private void FillFromSettings()
        {
            // Each setting is converted from API units to display units with rounding before being
            // shown.
            this.textBoxWidth.Text = settings.panelWidth.CovertFromApiWithRoundingLengthOnly(_document).ToString();
            this.textBoxInpositionBase.Text = settings.inpositionBaseWidth.CovertFromApiWithRoundingLengthOnly(_document).ToString();
            this.textBoxInpositionEnd.Text = settings.inpositionEndWidth.CovertFromApiWithRoundingLengthOnly(_document).ToString();
            this.textBoxInpositionDirection.Text = settings.inpositionDirectionWidth.CovertFromApiWithRoundingLengthOnly(_document).ToString(); 
            this.textBoxInpositionField.Text = settings.inpositionFieldWidth.CovertFromApiWithRoundingLengthOnly(_document).ToString();
            this.textBoxlFloorPanelMaxLength.Text = settings.panelLength.CovertFromApiWithRoundingLengthOnly(_document).ToString();
            this.textBoxSmartFloorOffset.Text = settings.floorOffset.CovertFromApiWithRoundingLengthOnly(_document).ToString();
        }




        /// <summary>
        /// Enables or disables control elements based on information whether to save local settings
        /// </summary>
        private void EnableDisableSaveSettingsAndNoteAllSelected()
        {
            // Saving and loading settings need all four supports, and _allSelected records the
            // same condition for the rest of the form.
            if(_baseSupport != null && _endSupport != null && _layoutBeginingSupport != null && _layoutEndSupport != null)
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
        }


        /// <summary>
        /// Fills data fields from existing SmartFloor
        /// </summary>
        /// <param name="smart"></param>
        private void FillDataFieldsFromExistingSmartFloors(SmartFloor smart)
        {
            // Each imposition field is filled only while it is still empty, and only from a
            // non-zero offset. Across the loop in Load, the first floor with a value therefore
            // sets each field.
            if (smart.baseSupport != null && Math.Abs(smart.baseSupport.baseSupportOffset) > 0 && string.IsNullOrEmpty(textBoxInpositionBase.Text.Trim()))
            {
                this.textBoxInpositionBase.Text = smart.baseSupport.baseSupportOffset.CovertFromApiWithRoundingLengthOnly(_document).ToString();
            }

            if (smart.endSupport != null && Math.Abs(smart.endSupport.endSupportOffset) > 0 && string.IsNullOrEmpty(textBoxInpositionEnd.Text.Trim()))
            {
                this.textBoxInpositionEnd.Text = smart.endSupport.endSupportOffset.CovertFromApiWithRoundingLengthOnly(_document).ToString();
            }

            if (smart.layoutBeginingSupport != null && Math.Abs(smart.layoutBeginingSupport.layoutBeginingOffset) > 0 && string.IsNullOrEmpty(textBoxInpositionDirection.Text.Trim()))
            {
                this.textBoxInpositionDirection.Text = smart.layoutBeginingSupport.layoutBeginingOffset.CovertFromApiWithRoundingLengthOnly(_document).ToString();
            }

            if (smart.layoutEndSupport != null && Math.Abs(smart.layoutEndSupport.layoutEndOffset) > 0 && string.IsNullOrEmpty(textBoxInpositionField.Text.Trim()))
            {
                this.textBoxInpositionField.Text = smart.layoutEndSupport.layoutEndOffset.CovertFromApiWithRoundingLengthOnly(_document).ToString();
            }


            // The floor count is not guarded by emptiness, so each floor visited overwrites it.
            // The last floor visited before the loop breaks sets both the text and _number.
            if (_rememberNumberOfFloors && smart.floorGeneralInformation != null)
            {
                this.textBoxNumberOfFloorsToInsert.Text =   smart.floorGeneralInformation.numberOfFloors.ToString();
                _number = smart.floorGeneralInformation.numberOfFloors;
            }

            // The width is taken only from a floor whose castFloor flag is false, and only while
            // the field is empty.
            if(smart.floorGeneralInformation != null && !smart.floorGeneralInformation.castFloor && string.IsNullOrEmpty(textBoxWidth.Text.Trim()))
            {
                this.textBoxWidth.Text = smart.floorGeneralInformation.floorWidth.CovertFromApiWithRoundingLengthOnly(_document).ToString();
            }
        }


        /// <summary>
        /// Writes zeros in inpositions field for empty fields
        /// </summary>
        private void WriteZerosForEmptyInpositionFields()
        {
            // Only the four imposition fields receive "0". The width field is left as it is.
            if (string.IsNullOrEmpty((textBoxInpositionBase.Text.Trim())))
            {
                this.textBoxInpositionBase.Text = 0.ToString();
            }
            if (string.IsNullOrEmpty((textBoxInpositionEnd.Text.Trim())))
            {
                this.textBoxInpositionEnd.Text = 0.ToString();
            }

            if (string.IsNullOrEmpty((textBoxInpositionDirection.Text.Trim())))
            {
                this.textBoxInpositionDirection.Text = 0.ToString();
            }

            if (string.IsNullOrEmpty((textBoxInpositionField.Text.Trim())))
            {
                this.textBoxInpositionField.Text = 0.ToString();
            }
        }


        /// <summary>
        /// For selecting cast in place camber insertion for updating SmartFloors
        /// </summary>
        private void SelectCastInPlacePositionOnUpdate()
        {
            // The stored position is matched without regard to case against three values. Any
            // other non-empty value leaves the radio buttons unchanged.
            if (!string.IsNullOrEmpty(_originalSupportsInfo.castInPlacePosition))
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
                // The change flag is recomputed from the wall check only when a position is
                // stored.
                _valueChanged = CheckIfWallWereModified();
            }
        }
        #endregion

    }
}
