/*
 * Provides a dialog that either creates a new group of smart floor panels between chosen supports
 * or updates an existing group when the selection in Revit contains one of its floors. The
 * constructor reads the selection, loads every smart floor in the document, and, if the first
 * selected floor belongs to a group, collects that whole group and resolves its four stored
 * support ids into elements. The Create button checks calculation state, support order, distinct
 * supports and the group name, then inserts floors through InsertFloor behind a progress display.
 * In update mode it then calls DeleteExistingGroup, reloads the smart floors and reapplies
 * supports that individual floors had changed. Much of this flow depends on state flags such as
 * _update and _calculationsOK, which this code reads but does not set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Form = System.Windows.Forms.Form;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Revit.SmartFloors.Functions;
using Ac.Mui;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.ElementUtils;
using AlvoNo.ProgressBar;
using AlvoNo.Utilities.Extensions;
using AlvoNo.Revit.SmartFloors.ExternalCommands;
using AlvoNo.Geometry;

namespace AlvoNo.Revit.SmartFloors.Forms
{
    public partial class InsertSmartFloorsForm : Form, AlvoNo.Revit.Extentions.Utilities.IF1Help

    {
        //Revit Variables
        UIApplication _uiApp;
        /// <summary>
        /// Every element lookup by id in this form resolves against this document, taken from the
        /// active UI document at construction.
        /// </summary>
        Document _document;
        /// <summary>
        /// Wraps the same document as _document and is used only to read the current selection.
        /// </summary>
        UIDocument _uidoc;
        Autodesk.Revit.Creation.Application _appCreation;
        private List<FloorType> _floorTypes = new List<FloorType>();
        /// <summary>
        /// Base, end, layout-beginning and layout-end supports. In update mode they are resolved
        /// from the group's stored ids. SetControls enables creation only when all four are
        /// non-null together with _level.
        /// </summary>
        public Element _baseSupport;
        public Element _endSupport;
        public Element _layoutBeginingSupport;
        public Element _layoutEndSupport;
        /// <summary>
        /// SetControls requires this level, in addition to the four supports, before it enables the
        /// Create button and the position radio buttons.
        /// </summary>
        private Level _level;

        private int _number;
        /// <summary>
        /// Index into comboBoxSlectVoidSpacing items that supplies InsertFloor.VoidName at
        /// creation; the starting value of 0 picks the first item.
        /// </summary>
        private int _selectedIndex = 0;
        private double _holeWidth;

        //Prerequisites to start data calculating and extractng
        private List<SmartFloor> _smartFloors;
        private int _maxNumberOfFloors;

        //Extracted information
        private FloorInsertionInformation _floorInformation;
        private List<Level> _levelsList;

        //Variables for checking conditions
        private bool _goodOrder;
        private bool _allSelected;
        private HashSet<string> fileNames;
        /// <summary>
        /// The Create button does nothing at all unless this is true.
        /// </summary>
        private bool _calculationsOK;

        //Variables for checking form state
        public bool _update;
        private bool _calculate;
        /// <summary>
        /// Together with _update, makes Create call RenameGroup; when no other change forces a
        /// re-insert, the rename is the only action taken.
        /// </summary>
        private bool _onlyRename;
        /// <summary>
        /// In update mode, one of the conditions that triggers a full re-insert of the group; it is
        /// reset to false after a successful update.
        /// </summary>
        public bool _valueChanged;
        /// <summary>
        /// While true, per-floor support differences are neither extracted nor rewritten before
        /// insertion; Create resets it to false after that check.
        /// </summary>
        public bool _layoutSupportChanged;
        public bool _viewAdjusted;
        /// <summary>
        /// Another trigger for a full re-insert in update mode; Create clears it as soon as that
        /// path is entered.
        /// </summary>
        public bool _changedSupport;
        public bool _deleting;
        private bool _offsetChanged;
        private bool _isLoaded;
        private bool _rememberNumberOfFloors = true;

        //Variables that store necessary data
        private List<Element> _selectedFloors;
        /// <summary>
        /// First Floor in the selection. It is cleared when that floor does not belong to a smart
        /// floor group. After an update it is reset to the first floor of the refreshed group that
        /// still exists in the document.
        /// </summary>
        private Element _selectedFloor;
        /// <summary>
        /// Group of the selected smart floor; group membership is matched against it ignoring case.
        /// </summary>
        private string _groupName = string.Empty;
        /// <summary>
        /// All smart floors whose group name equals _groupName ignoring case; its first entry
        /// supplies the original support ids used for the whole group.
        /// </summary>
        private List<SmartFloor> _smartFloorsGroupForUpdate;
        /// <summary>
        /// Create reads panelWidth and panelLength from this, so it must be assigned before the
        /// button is used.
        /// </summary>
        public SettingsParameters settings;
        private double width;
        public ElementSet _groupElements = new ElementSet();
        public  bool initLoad=true;
        private ElementSet _voidSpacingInstances = new ElementSet();
        /// <summary>
        /// Sorted copy of _groupNames used to fill comboBoxExistingGroups.
        /// </summary>
        private List<string> _groupNamesSorted = new List<string>();
        /// <summary>
        /// Distinct group names from existing smart floors, compared exactly, so names differing
        /// only in case are both kept; names of newly created groups are added as well.
        /// </summary>
        private HashSet<string> _groupNames = new HashSet<string>();
        public string ExitCode = "";
        private string _insertedVoidSpacingName = string.Empty;
        private bool _isSmartFloor;
        /// <summary>
        /// The originalSupports record of the group's first floor, refreshed after each update.
        /// </summary>
        private OriginalSupports _originalSupportsInfo;
        /// <summary>
        /// Set when any of the four stored support ids no longer resolves to an element; in update
        /// mode it forces a full re-insert.
        /// </summary>
        private bool _supportMissing;
        private WidthLengthParameterConfiguration _parameterSettings;
        private string _widthParameterName = string.Empty;
        private string _lengthParameterName = string.Empty;

        /// <summary>
        /// These location and size fields are static, so every instance of the form shares them.
        /// </summary>
        private static int locationX;
        private static int locationY;
        private static int formHeight;
        private static int formWidth;

        //Form controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button buttonBaseSupport;
        private System.Windows.Forms.Button buttonEndSupport;
        private System.Windows.Forms.Button buttonBaseDirection;
        private System.Windows.Forms.Button buttonEndPoint;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label labelSmartFloorsSelect;
        private System.Windows.Forms.Label labelPanelWidth;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label labelInposition;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TextBox textBox5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Label labelPrecastFloortType;
        private System.Windows.Forms.Label labelCastInPlaceFloortType;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.Label labelFloorPanelMaxLength;
        private System.Windows.Forms.Label labelEndFieldWallName;
        private System.Windows.Forms.Label labelBaseDirectionWallName;
        private System.Windows.Forms.Label labelEndSupportWallName;
        private System.Windows.Forms.Label labelBaseSupportWallName;
        private System.Windows.Forms.Label labelWallType;
        internal System.Windows.Forms.RadioButton radioButtonEnd;
        internal System.Windows.Forms.RadioButton radioButtonMiddle;
        internal System.Windows.Forms.RadioButton radioButtonBegining;
        internal System.Windows.Forms.TextBox textBoxWidth;
        internal System.Windows.Forms.TextBox textBoxInpositionBase;
        internal System.Windows.Forms.TextBox textBoxInpositionEnd;
        internal System.Windows.Forms.TextBox textBoxInpositionDirection;
        internal System.Windows.Forms.TextBox textBoxInpositionField;
        internal System.Windows.Forms.ComboBox comboBoxCastInPlaceFloortType;
        internal System.Windows.Forms.ComboBox comboBoxPrecastFloorType;
        internal System.Windows.Forms.TextBox textBoxlFloorPanelMaxLength;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.Label labelFloorThickness;
        private System.Windows.Forms.Label labelCastFloorThickness;
        private System.Windows.Forms.Label labelPrecastFloorThickness;
        private System.Windows.Forms.CheckBox checkBoxInserHolesPrecast;
        private System.Windows.Forms.Label labelCalculatedLayoutLength;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.Button buttonDecrease;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Label labelLayoutLengthText;
        private System.Windows.Forms.TextBox textBoxNumberOfFloorsToInsert;
        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
        private System.Windows.Forms.Label labelCurrentPanelWidth;
        private System.Windows.Forms.Label labelEquals;
        private System.Windows.Forms.Label labelCastInPlace;
        private System.Windows.Forms.Label labelHole;
        private System.Windows.Forms.Label labelFormulaLayputLength;
        internal System.Windows.Forms.TextBox textBoxSmartFloorOffset;
        private System.Windows.Forms.Label labelFloorOffset;
        private System.Windows.Forms.Label labelLevel;
        internal System.Windows.Forms.ComboBox comboBoxLevel;
        private System.Windows.Forms.Label labelSmartFloorGroupId;
        private System.Windows.Forms.ComboBox comboBoxSlectVoidSpacing;
        private System.Windows.Forms.Label labelSelectVoidSpacing;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
        private System.Windows.Forms.Button buttonSaveSettings;
        private System.Windows.Forms.Button buttonLoadSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutGroupName;
        private System.Windows.Forms.ComboBox comboBoxExistingGroups;
        internal System.Windows.Forms.TextBox textBoxSmartFloorGroupId;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel13;
        private System.Windows.Forms.Button buttonDeleteGroup;
        private System.Windows.Forms.Button buttonAdjustView;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCreate;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private System.Windows.Forms.Label labelFloorPanelLenght;
        private System.Windows.Forms.Label labelPanelLength;
        private System.Windows.Forms.StatusStrip statusStripInformation;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelMessage;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelInformation;
        private System.Windows.Forms.Button buttonWidthParameter;
        private System.Windows.Forms.Button buttonLenghtParameter;
        private System.Windows.Forms.Label labelLengthParameterUnits;
        private System.Windows.Forms.GroupBox groupBoxSupports;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel14;
        private System.Windows.Forms.GroupBox groupBoxLengthWidth;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel15;
        private System.Windows.Forms.GroupBox groupBoxSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel16;
        private System.Windows.Forms.Label labelCastInPlaceFloorPosition;
        private System.Windows.Forms.Label labelWidthParameterUnits;
        private System.Windows.Forms.Label labelLengthParameter;
        private System.Windows.Forms.Label labelWidthParameter;


        /// <summary>
        /// Floors of the group whose supports differ from the group's originals; captured before a
        /// re-insert and reapplied after it.
        /// </summary>
        private List<SmartFloorUpdateInformation> _listOfFloorsInfo = new List<SmartFloorUpdateInformation>();
        private TextConvertionToNumber textConverterToNumber = new TextConvertionToNumber();

        /// <summary>
        /// Only builds the controls; all Revit fields stay null, so the Revit-dependent members
        /// need the other constructor.
        /// </summary>
        public InsertSmartFloorsForm()
        {

            InitializeComponent();

        }


        /// <summary>
        /// Sets up the form for create or update mode from the selection in the active Revit
        /// document.
        /// </summary>
        public InsertSmartFloorsForm(Autodesk.Revit.UI.UIApplication uiApp) : this()
        {
            // These handlers are attached here rather than in the designer code, so only this
            // constructor wires them.
            this.comboBoxExistingGroups.TextChanged += comboBoxExistingGroups_TextChanged;
            this.comboBoxExistingGroups.SelectionChangeCommitted += comboBoxExistingGroups_SelectionChangeCommitted;
            _uiApp = uiApp;
            _document = _uiApp.ActiveUIDocument.Document;
            _uidoc = new Autodesk.Revit.UI.UIDocument(_document);


            _appCreation = _document.Application.Create;
            // Must run after the document fields are set, because the selection is read through
            // _uidoc.
            _selectedFloors = SelectionUtils.GetSelectionElements(_uidoc);
            // Must precede CheckIfFloorIsSmartFloor, which searches _smartFloors and fills the
            // combo box from _groupNames.
            GetExistingSmartFloors();
            // Only the first floor in the selection counts; for a selection of wall, floor A,
            // floor B, floor A is used and floor B is ignored.
            foreach (Element element in _selectedFloors)
            {
                if (element is Autodesk.Revit.DB.Floor)
                {
                    _selectedFloor = element;
                    break;
                }
            }
            if (_selectedFloor != null)
            {

                // Besides returning the result, this fills _groupName, _smartFloorsGroupForUpdate
                // and the existing-groups combo box.
                _isSmartFloor = CheckIfFloorIsSmartFloor(_selectedFloor);
                if (_isSmartFloor && _smartFloorsGroupForUpdate!=null && _smartFloorsGroupForUpdate.Count>0)
                {

                    // The support ids for the whole group are read from its first floor only.
                    ElementId baseSupportId = ElementIdWrapper.Create(_smartFloorsGroupForUpdate[0].originalSupports.originalBaseSupportId);
                    ElementId endSupportId = ElementIdWrapper.Create(_smartFloorsGroupForUpdate[0].originalSupports.originalEndSupportId);
                    ElementId layoutBeginingId = ElementIdWrapper.Create(_smartFloorsGroupForUpdate[0].originalSupports.originalLayoutBeginingId);
                    ElementId layoutEndId = ElementIdWrapper.Create(_smartFloorsGroupForUpdate[0].originalSupports.originalLayoutEndId);
                    _originalSupportsInfo = _smartFloorsGroupForUpdate[0].originalSupports;

                    _baseSupport = CollectorUtils.GetElement(_document, baseSupportId);
                    _endSupport = CollectorUtils.GetElement(_document, endSupportId);
                    _layoutBeginingSupport = CollectorUtils.GetElement(_document, layoutBeginingId);
                    _layoutEndSupport = CollectorUtils.GetElement(_document, layoutEndId);
                    // A single unresolved support is enough to mark the group as having a missing
                    // support.
                    if (_baseSupport == null || _endSupport == null || _layoutBeginingSupport == null || _layoutEndSupport == null)
                    {
                        _supportMissing = true;
                    }
                }
                else
                {
                    
                    // A floor outside any smart floor group, or a group that came back empty, is
                    // dropped, so the form proceeds as if no floor were selected.
                    _selectedFloor = null;
                }


            }

            // Runs before the Create button caption is replaced below, otherwise localization
            // would overwrite the "update" caption.
            Localization.SetControlsText(this);

            if(_isSmartFloor)
            {
                buttonCreate.Text = Localization.GetString("buttonUpdate");
            }
            toolStripStatusLabelMessage.Text= Localization.GetString("toolStripStatusLabelMessage");

        }

        /// <summary>
        /// Reloads all smart floors from the document. Group names are only ever added to
        /// _groupNames here, never removed.
        /// </summary>
        private void GetExistingSmartFloors()
        {
            _smartFloors = new List<SmartFloor>();

            // The list created on the previous line is replaced by the result of this call.
            _smartFloors = GeneralSmartFloorFuctions.GetExistingSmartFloors(_uiApp.ActiveUIDocument.Document);
            if (_smartFloors != null && _smartFloors != null && _smartFloors.Count > 0)
            {
                for (int i = 0; i < _smartFloors.Count; i++)
                {
                    if (!_groupNames.Contains(_smartFloors[i].floorGeneralInformation.groupName))
                    {
                        _groupNames.Add(_smartFloors[i].floorGeneralInformation.groupName);
                    }
                }
            }

        }


       

        /// <summary>
        /// Returns true when the given floor's id matches the smartFloorId of a loaded smart floor.
        /// In that case it also gathers every floor of that group into _smartFloorsGroupForUpdate
        /// and selects the group in comboBoxExistingGroups. Example: with groups "Level1", "level1"
        /// and "L2", selecting a floor of "Level1" gathers the floors of both "Level1" and
        /// "level1". The parameter hides the field of the same name.
        /// </summary>
        private bool CheckIfFloorIsSmartFloor(Element _selectedFloor)
        {
            bool isSmartFloor = false;
            if (_smartFloors != null && _smartFloors.Count > 0)
            {
                foreach (SmartFloor smart in _smartFloors)
                {
                    // Entries without general information are skipped here; the ids are compared
                    // as integers via IntOrLong.
                    if (smart.floorGeneralInformation != null && smart.floorGeneralInformation.smartFloorId == _selectedFloor.Id.IntOrLong())
                    {
                        _groupName = smart.floorGeneralInformation.groupName;
                        // A fresh list is created only when a match is found, so a non-matching
                        // floor leaves any earlier group list untouched.
                        _smartFloorsGroupForUpdate = new List<SmartFloor>();
                        isSmartFloor = true;
                        break;
                    }
                }

                if (isSmartFloor)
                {
                    if (_smartFloorsGroupForUpdate != null && !string.IsNullOrEmpty(_groupName))
                    {
                        foreach (SmartFloor smart in _smartFloors)
                        {
                            // The group match ignores case, unlike the exact matching in
                            // _groupNames.
                            if (_groupName.ToLower().Equals(smart.floorGeneralInformation.groupName.ToLower()))
                            {
                                _smartFloorsGroupForUpdate.Add(smart);

                            }
                        }
                    }



                    if (_groupNames != null && _groupNames.Count > 0)
                    {
                        _groupNamesSorted = _groupNames.ToList();
                        // The names are ordered with the default string comparer before being
                        // added to the combo box.
                        _groupNamesSorted = _groupNamesSorted.OrderBy(k => k).ToList();
                        if (comboBoxExistingGroups != null)
                        {
                            for (int i = 0; i < _groupNamesSorted.Count; i++)
                            {

                                comboBoxExistingGroups.Items.Add(_groupNamesSorted[i]);
                            }

                            // IndexOf returns -1 when the exact name is missing, which leaves the
                            // combo box with no selection.
                            comboBoxExistingGroups.SelectedIndex = comboBoxExistingGroups.Items.IndexOf(_groupName);
                        }
                    }




                    if (_smartFloorsGroupForUpdate != null)
                    {
                        return isSmartFloor;
                    }
                }
                else
                {
                    return isSmartFloor;
                }



            }
            else
            {
                return isSmartFloor;
            }
            return isSmartFloor;
        }
        /// <summary>
        /// Enables the Create button and the three position radio buttons only when all four
        /// supports and the level are set; otherwise it disables all of them.
        /// </summary>
        private void SetControls()
        {
            if (_baseSupport != null && _endSupport != null && _layoutBeginingSupport != null && _layoutEndSupport != null && _level != null)
            {
                buttonCreate.Enabled = true;
                radioButtonBegining.Enabled = true;
                radioButtonEnd.Enabled = true;
                radioButtonMiddle.Enabled = true;

            }
            else
            {
                buttonCreate.Enabled = false;
                radioButtonBegining.Enabled = false;
                radioButtonEnd.Enabled = false;
                radioButtonMiddle.Enabled = false;

            }
        }



        /// <summary>
        /// Runs the create or update flow. Validation failures show a message and stop without
        /// changes. Insertion problems reported by InsertFloor end the flow before any old group is
        /// deleted.
        /// </summary>
        private void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (_calculationsOK == true)
            {

                if (_listOfFloorsInfo != null)
                {
                    _listOfFloorsInfo.Clear();
                }
                // Create mode always proceeds. Update mode proceeds only when values changed, a
                // support is missing or supports changed; otherwise control falls through to the
                // rename-only branch.
                if (_update == false || (_update == true && _valueChanged == true  || (_update == true && _supportMissing == true) || (_update == true && _changedSupport == true)))
                {
                    SaveSelectedParametersConfiguration();
                    _changedSupport = false;
                    if (_goodOrder == true)
                    {
                        // A true result lets insertion continue; false means supports must be
                        // chosen differently.
                        if (CheckForDublicatedSupports() == true)
                        {
                            // Because && binds tighter than ||, this passes when either the text
                            // box or the combo box holds a non-empty name not already in use.
                            if ((textBoxSmartFloorGroupId != null && textBoxSmartFloorGroupId.Text.Length > 0 && !CheckForExistingGroup(textBoxSmartFloorGroupId.Text)) || comboBoxExistingGroups != null && comboBoxExistingGroups.Text.Length > 0 && !CheckForExistingGroup(comboBoxExistingGroups.Text))
                            {
                                if (_update && _onlyRename)
                                {
                                    RenameGroup();
                                }
                                toolStripStatusLabelInformation.Text = string.Empty;
                                // Floors with individually changed supports are recorded before
                                // re-insertion so they can be restored afterwards, unless the
                                // layout supports were changed.
                                if (_smartFloorsGroupForUpdate != null && _smartFloorsGroupForUpdate.Count > 0 && _layoutSupportChanged == false)
                                {
                                    _listOfFloorsInfo = new List<SmartFloorUpdateInformation>();
                                    ExternalCommandUpdate.ExtractFloorsWithDifferentSupports(_document, _appCreation, _smartFloorsGroupForUpdate, _listOfFloorsInfo);
                                }
                                
                                // Values are written and the calculation is rerun before
                                // _floorInformation is passed to InsertFloors.
                                WriteValues(false);
                                CalculationInvoke();
                                settings.panelLength.Document_Length_DUT_ToApi(_document);


                                string installType = string.Empty;
                                // installType becomes "end" only when no position radio button is
                                // checked; otherwise an empty string is passed.
                                if (radioButtonBegining.Checked == false && radioButtonEnd.Checked == false && radioButtonMiddle.Checked == false)
                                {
                                    installType = "end";
                                }
                                width = settings.panelWidth;
                                InsertionSupportInformation insertionSupportInformation = AssignInsertionInformation();
                                // Rewrites the recorded support ids to the supports currently
                                // chosen on the form, before insertion.
                                if (_listOfFloorsInfo != null && _listOfFloorsInfo.Count > 0 && _layoutSupportChanged == false)
                                {
                                    RefreshFloorsWithDifferentSupportsInfo();
                                    


                                }
                                if (_layoutSupportChanged == true)
                                {
                                    _layoutSupportChanged = false;
                                }
                                InsertFloor insertFloor = new InsertFloor();
                                if (width > 0)
                                {

                                    try
                                    {
                                        // Any exception while reading the void spacing item is
                                        // ignored, leaving VoidName unset.
                                        if (comboBoxSlectVoidSpacing != null)
                                        {
                                            if (comboBoxSlectVoidSpacing.Items.Count > 0)
                                            {
                                                insertFloor.VoidName = comboBoxSlectVoidSpacing.Items[_selectedIndex].ToString();
                                            }
                                        }
                                    }
                                    catch
                                    { }

                                    // A name in the text box takes priority over the combo box.
                                    // The text box path is captioned as inserting and the combo
                                    // box path as updating.
                                    if (textBoxSmartFloorGroupId != null && !string.IsNullOrEmpty(textBoxSmartFloorGroupId.Text))
                                    {
                                        Progress.Show(Localization.GetString("messageBoxCaptionProcessingData"), true, false);
                                        Progress.SetComment(Localization.GetString("messageInsertingSlabs"));

                                        Progress.ProgressMargue();
                                        insertFloor.InsertFloors(_uiApp, installType, _floorInformation, textBoxSmartFloorGroupId.Text, insertionSupportInformation);
                                        Progress.Hide();
                                        // When panels are too short or supports are missing, the
                                        // flow stops here, so the old group is kept. Only the
                                        // too-short case sets a status message.
                                        if (insertFloor.toShort == true || insertFloor.noSupports == true)
                                        {

                                            if (insertFloor.toShort == true)
                                            {
                                                string informationMessage = Localization.GetString("messagePanelLengthToBig");
                                                toolStripStatusLabelInformation.Text = informationMessage;
                                            }


                                            return;
                                        }

                                    }
                                    else if (comboBoxExistingGroups != null && !string.IsNullOrEmpty(comboBoxExistingGroups.Text))
                                    {
                                       

                                        Progress.Show(Localization.GetString("messageBoxCaptionProcessingData"), true, false);
                                        Progress.SetComment(Localization.GetString("messageUpdatingSlabs"));
                                        Progress.ProgressMargue();
                                        // Same insertion as above, but the group name comes from
                                        // the combo box.
                                        insertFloor.InsertFloors(_uiApp, installType, _floorInformation, comboBoxExistingGroups.Text, insertionSupportInformation);
                                        

                                        Progress.Hide();
                                        if (insertFloor.toShort == true || insertFloor.noSupports == true)
                                        {

                                            if (insertFloor.toShort == true)
                                            {
                                                string informationMessage = Localization.GetString("messagePanelLengthToBig");
                                                toolStripStatusLabelInformation.Text = informationMessage;
                                            }


                                            return;
                                        }

                                    }
                                    else
                                    {
                                        // With no group name in either control, nothing further
                                        // happens.
                                        return;
                                    }

                                    // The previous group is deleted only after the new floors were
                                    // inserted without a reported problem.
                                    if (_isSmartFloor && _update == true&&_smartFloorsGroupForUpdate!=null)
                                    {
                                        
                                        DeleteExistingGroup(false);
                                    }
                                    if (_smartFloors!=null)
                                    {
                                        _smartFloors.Clear();
                                    }
                                    // Reloads smart floors so the group list below reflects the
                                    // floors just inserted.
                                    GetExistingSmartFloors();
                                    if (_update == true && _smartFloors!=null)
                                    {
                                        // Rebuilds the group list from the reloaded floors by the
                                        // stored _groupName, which is updated to the new name only
                                        // further down.
                                        _smartFloorsGroupForUpdate.Clear();
                                        for(int i=0;i< _smartFloors.Count; i++)
                                        {
                                            if (_smartFloors[i].floorGeneralInformation.groupName.ToLower().Equals(_groupName.ToLower()))
                                            {
                                                _smartFloorsGroupForUpdate.Add(_smartFloors[i]);

                                            }
                                        }
                                        if(_smartFloorsGroupForUpdate!=null&&_smartFloorsGroupForUpdate.Count>0&&_smartFloorsGroupForUpdate[0].originalSupports!=null)
                                        {
                                           
                                            _originalSupportsInfo = _smartFloorsGroupForUpdate[0].originalSupports;
                                            // Selects the first floor of the refreshed group that
                                            // still resolves in the document, or leaves null if
                                            // none does.
                                            _selectedFloor = null;
                                            for (int i = 0; i < _smartFloorsGroupForUpdate.Count; i++)
                                            {
                                                ElementId floorId = ElementIdWrapper.Create(_smartFloorsGroupForUpdate[i].floorGeneralInformation.smartFloorId);
                                                Element element = CollectorUtils.GetElement(_document, floorId);
                                                if (element != null)
                                                {
                                                    _selectedFloor = element;
                                                    break;
                                                }
                                            }


                                        }
                                    }
                                    // Reapplies the per-floor supports captured before
                                    // re-insertion onto the refreshed group.
                                    if (_smartFloorsGroupForUpdate != null && _listOfFloorsInfo != null&& _smartFloorsGroupForUpdate.Count > 0 && _listOfFloorsInfo.Count>0 )
                                    {
                                         ExternalCommandUpdate.ApplyPreviuosDifferentSupports(_uiApp, _document, _smartFloorsGroupForUpdate, _listOfFloorsInfo);
                                    }
                                    // In create mode the new name is remembered, so the same name
                                    // is rejected as existing next time.
                                    if (_update == false)
                                    {
                                        _groupNames.Add(textBoxSmartFloorGroupId.Text);
                                        toolStripStatusLabelInformation.Text = string.Format(Localization.GetString("messageFloorsInserted"), textBoxNumberOfFloorsToInsert.Text);


                                    }
                                    else
                                    {
                                        // After an update, the change flags are reset so that a
                                        // second click without edits takes the rename-only branch.
                                        _valueChanged = false;
                                        _onlyRename = false;
                                        if (textBoxSmartFloorGroupId != null && !string.IsNullOrEmpty(textBoxSmartFloorGroupId.Text))
                                        {
                                            _groupName = textBoxSmartFloorGroupId.Text;
                                        }
                                        else if (comboBoxExistingGroups != null && !string.IsNullOrEmpty(comboBoxExistingGroups.Text))
                                        {
                                            _groupName = comboBoxExistingGroups.Text;
                                        }
                                        
                                        toolStripStatusLabelInformation.Text = string.Format(Localization.GetString("messageFloorsUpdated"),textBoxNumberOfFloorsToInsert.Text);
                                    }
                                }
                                else
                                {
                                    // A zero or negative panel width stops insertion with an
                                    // information message.
                                    ProgressUtilities.Hide();
                                    MessageBox.Show(Localization.GetString("messageWidth"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else
                            {
                                ProgressUtilities.Hide();
                                // An empty text box and a name already in use get different
                                // warnings.
                                if (textBoxSmartFloorGroupId.Text.Length == 0)
                                {
                                    MessageBox.Show(Localization.GetString("messageDefineGroupName"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else if (textBoxSmartFloorGroupId.Text.Length > 0 && CheckForExistingGroup(textBoxSmartFloorGroupId.Text))
                                {
                                    MessageBox.Show(Localization.GetString("messageDefineNewGroupName"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    MessageBox.Show(Localization.GetString("messageDefineGroupName"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }

                            }
                        }
                        else
                        {
                            ProgressUtilities.Hide();
                            MessageBox.Show(Localization.GetString("messageSelectDifferentSupports"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongOrder"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    // No change requiring re-insertion: the group is only renamed if requested,
                    // otherwise just the status text is cleared.
                    if (_update == true && _onlyRename == true)
                    {
                        RenameGroup();
                        return;
                    }
                    toolStripStatusLabelInformation.Text = string.Empty;
                }
            }
        
        }
        /// <summary>
        /// Moves recorded floors onto the currently chosen base and end supports. Example: original
        /// base 100, floor base 100, chosen base 200 gives floor base, baseId and original all 200.
        /// If the floor base was 150, it stays 150 and only the original becomes 200, so that
        /// difference is reapplied later.
        /// </summary>
        private void RefreshFloorsWithDifferentSupportsInfo()
        {

            foreach(SmartFloorUpdateInformation information in _listOfFloorsInfo)
            {
                // Requires _baseSupport and _endSupport to be non-null; ids are compared as
                // integers via IntOrLong.
                if (_baseSupport.Id.IntOrLong()!=information.smartFloor.originalSupports.originalBaseSupportId)
                {
                    if(information.smartFloor.originalSupports.originalBaseSupportId==information.smartFloor.baseSupport.baseSupportId)
                    {
                        information.smartFloor.baseSupport.baseSupportId = _baseSupport.Id.IntOrLong();
                        information.baseId = _baseSupport.Id.IntOrLong();
                    }
                    // The original id is updated even when the floor keeps its own support, so the
                    // later comparison treats that floor as still different.
                    information.smartFloor.originalSupports.originalBaseSupportId = _baseSupport.Id.IntOrLong();
                }
                // The end support follows the same rule as the base support above.
                if (_endSupport.Id.IntOrLong()!= information.smartFloor.originalSupports.originalEndSupportId)
                {
                    if(information.smartFloor.originalSupports.originalEndSupportId == information.smartFloor.endSupport.endSupportId)
                    {
                        information.smartFloor.endSupport.endSupportId = _endSupport.Id.IntOrLong();
                        information.endId = _endSupport.Id.IntOrLong();
                    }
                    information.smartFloor.originalSupports.originalEndSupportId = _endSupport.Id.IntOrLong();
                }
                
            }

        }
    }
}
