/*
 * Turns rows of a table loaded through DataReaderControl into Revit MEP spaces and copies each
 * row's visible column values onto the new space's parameters. Rows are matched to rooms by an
 * HVAC ID value. Automatic and selected-room insertion look up rooms carrying a row's ID, skip
 * locations that already hold a space and place one space per remaining room. InsertSpace places a
 * space at a picked point and takes levels and offsets from a room found there, or else from
 * floors found above and below. Every placement path updates the _spacesWithHVACID cache, which
 * ColorInsertedSpaces reads to highlight rows.
 */
using Ac.Mui;

using Autodesk.Revit.DB;
using Form = System.Windows.Forms.Form;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.Geometry;
using AlvoNo.Global;
using AlvoNo.Revit.Extentions.Common.Controls;
using AlvoNo.Revit.Extentions.Common.Controls.DataReader;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Revit.RAS.GlobalParameters;
using AlvoNo.Revit.RAS.Functions;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.Utilities;
using AlvoNo.Utilities.Extensions;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


using static AlvoNo.Utilities.AppDomainUtils.ConfigAppDomain;
using static Ac.Mui.Localization;
using System.Linq;
using System.Data;
using AlvoNo.Revit.Extentions.Common.Controls.DataReader.DataReaderForRooms;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Definition = AlvoNo.Revit.Extentions.Utilities.SharedParameters.Definition;

namespace AlvoNo.Revit.RAS.Forms
{
    public partial class InsertSpacesDataReaderForm : Form, IF1Help
    {
        /// <summary>
        /// Maps between grid column names, tooltip names and model parameters. When it is null, or
        /// has no entry for the HVAC ID tooltip name, every HVAC ID lookup in this class falls back
        /// to finding the parameter by its plain name. dataReader_FileSourceChanged reloads it from
        /// the first opened file, and ExtractSelectedRooms loads the default mapping for the
        /// document's unit system if it is still null.
        /// </summary>
        public ParametersMappingData parameterMappingData = null;
        private UIApplication _uiApp;
        private Document _document;
        /// <summary>
        /// Filled on Load with information for each linked document, plus the host document added
        /// with a null second argument. The floor searches pass it to
        /// DocumentInfo.GetLinkedDocumentEPP to find the link instance whose transform must be
        /// applied before intersecting an element.
        /// </summary>
        private List<DocumentInfo> _allDocumentInformationData;
        /// <summary>
        /// Phases of the active document. SetColors uses the first entry to create its throwaway
        /// test space.
        /// </summary>
        private PhaseArray _phaseArray;
        /// <summary>
        /// Per-column type and unit information, copied from the data reader whenever the grid's
        /// data source changes. SetColors reads the parameter type to build definitions, and
        /// SetParameterFromDataGridView reads the unit types to convert doubles.
        /// </summary>
        public Dictionary<string, DataReaderParameterInfo> _dataReaderParameterInfo;
        /// <summary>
        /// Shared parameter definitions that SetColors builds for every candidate column that does
        /// not already exist as a parameter on a fresh space. The keys are column names.
        /// </summary>
        private Dictionary<string, Definition> paramDefs;
        /// <summary>
        /// The subset of paramDefs whose parameters CheckSharedParameters reported as not created
        /// and whose columns are visible. Their headers are painted dark gray. When this is
        /// non-empty, every insertion path calls CreateSharedParametersFromColumns before placing
        /// spaces.
        /// </summary>
        private Dictionary<string, Definition> forCreationParamDefs;
        public string SharedParametersGroupName { get; set; }
        /// <summary>
        /// Row chosen by the OK or Insert button. InsertSpace and SetValuesFromDataGridViewForSpace
        /// read parameter values from its cells, so it must be set before either of them runs.
        /// </summary>
        public DataGridViewRow selectedRow;
        private string _formName;
        /// <summary>
        /// Set to true when a configuration dialog is closed without a result. DataReaderForm_Load
        /// clears it each time the form is shown.
        /// </summary>
        private bool _cancelInsert = false;
        /// <summary>
        /// Selected rooms grouped by the string value of their HVAC ID parameter. Several rooms
        /// sharing one ID share one list.
        /// </summary>
        public Dictionary<string, List<Room>> _selectedRooms;
        /// <summary>
        /// Rooms that have no HVAC ID parameter, or an empty one. InsertSpacesBySelectedRooms also
        /// adds rooms whose ID matches no table row. In insert-by-room mode the OK button places a
        /// space for each of these rooms using the selected row's values.
        /// </summary>
        public List<Room> _selectedRoomsWithoutHvacID = null;
        /// <summary>
        /// Existing spaces keyed by HVAC ID. ColorInsertedSpaces builds it lazily on first use, and
        /// the placement methods add newly created spaces to it, but only once it is non-null.
        /// </summary>
        private Dictionary<string, List<Space>> _spacesWithHVACID = null;
        /// <summary>
        /// Document and link information used to resolve a room's level and its link instance.
        /// AutomaticalyPlaceSpaces fills it, and the other placement paths read whatever value it
        /// currently holds.
        /// </summary>
        private List<DocumentInfo> _documentsInfo;
        /// <summary>
        /// Default space height in display units. CheckForLevelInPlacingPoint converts it with
        /// Document_Length_DUT_ToApi and halves it to set how far the floor searches reach below or
        /// above the picked point. Both configuration paths overwrite it with the form's value.
        /// </summary>
        public double defaultH = RoomSpaceGlobalParameters.DefaulHeight;
        public int InsertedSpacesWithoutHvac;
        public bool InsertOnlyYellowFieldsToConfigure { get; set; }
        public bool _levelSetByElementInvoked = false;
        public Element _selectedElementForLevel = null;
        private string _configurationFormName;
        private string _configurationFile;
        /// <summary>
        /// Level of the active view at the time InsertSpace runs. The floor searches measure level
        /// distances from it, and use InsertionLevel when it is null.
        /// </summary>
        public Level _currentLevel;
        /// <summary>
        /// Level, upper limit and offsets used for spaces placed where no room exists.
        /// CalculateInformationForSpace and the configuration dialog fill them. The offsets are in
        /// display units and are converted before they are assigned.
        /// </summary>
        public Level InsertionLevel = null;
        private Level UpperLimit = null;
        private double LimitOffset = 0;
        private double BaseOffset = 0;
        private string _fileName = string.Empty;
        private string _initialDirectory = string.Empty;
        private string _initialFile = string.Empty;
        public bool confirmInsertion = false;

        /// <summary>
        /// Nearest floor-bearing level above the insertion level, as found by LookForNewUpperLimit.
        /// CheckForLevelInPlacingPoint resets it at the start of each check.
        /// </summary>
        private Level _foundNewUpperLimit = null;
        /// <summary>
        /// Tells the next configuration dialog to apply UpperLimit. Every exit path of the dialog
        /// helpers resets it to false.
        /// </summary>
        public bool useUpperLimit = false;
        /// <summary>
        /// Point given to InsertSpace. The floor searches centre their vertical probe lines and
        /// search boxes on its Z value. An exception in InsertSpace clears it.
        /// </summary>
        private XYZ _pickedPoint;
        /// <summary>
        /// Difference, in internal units, between the default height and the gap from the insertion
        /// level to the found upper limit. A magnitude above 0.0001 makes
        /// CheckForLevelInPlacingPoint open the configuration dialog.
        /// </summary>
        private double _insertionAndUpperHeight = 0d;
        private bool _showedConfiguration = false;
        /// <summary>
        /// Tells the caller what to do after the dialog closes: insert a space for the selected
        /// row, pick rooms, or just exit.
        /// </summary>
        public FormExitCodes ExitCode = FormExitCodes.ExitForm;
        /// <summary>
        /// When true, both Load handlers dispose the table, Excel, generic and grouping buttons of
        /// the grid browser.
        /// </summary>
        public bool DisableButtons = true;

        /// <summary>
        /// Copied from the configuration form. InsertSpace returns GotoLevelView once and then
        /// clears it.
        /// </summary>
        public bool GoToLevelView = false;
        /// <summary>
        /// Set when the form closes so the user can select rooms. On the next Load this flag makes
        /// the form re-read the selection and insert spaces straight away.
        /// </summary>
        public bool RoomSelectionInvoked = false;
        /// <summary>
        /// Set by CheckForLevelInPlacingPoint when the level or height changed. InsertSpace then
        /// deletes the provisional space and creates it again on the new InsertionLevel.
        /// </summary>
        private bool _reinsertSpace = false;
        /// <summary>
        /// Switches the OK button to placing spaces for rooms without an HVAC ID. It also makes
        /// Load dispose the automatic and insert buttons.
        /// </summary>
        public bool hideButtonsForInsertByRoom = false;
        /// <summary>
        /// Rooms handed in by the last constructor. They are grouped by HVAC ID only when the
        /// current selection produced no groups.
        /// </summary>
        public List<Element> selectedRoomsFromModify { get; set; }
        protected System.Windows.Forms.ToolStripMenuItem menuItemDuplicateWithoutHvacId;

        /// <summary>
        /// Floor-like elements found above and below a point placed without a room. InsertSpace
        /// resets both. The upper element's offset becomes the space's limit offset, and the lower
        /// element's offset becomes its base offset.
        /// </summary>
        private Element upperElement = null;
        private Element lowerElement = null;
        /// <summary>
        /// Room whose name, number and comments SetValuesFromDataGridViewForSpace copies onto the
        /// space it fills.
        /// </summary>
        public Room extractedRoom = null;

        #region Constructors
        /// <summary>
        /// Set last form position
        /// </summary>
        static int locationX;
        /// <summary>
        /// Set last form position
        /// </summary>
        static int locationY;
        /// <summary>
        /// Set last form height
        /// </summary>
        static int height;
        /// <summary>
        /// Set last form width
        /// </summary>
        static int width;

        /// <summary>
        /// DataReader form
        /// </summary>
        public InsertSpacesDataReaderForm()
        {
            // Must run first, because every following line wires events or menu items onto
            // controls that it creates.
            InitializeComponent();

            HelpRequested +=
                    new HelpEventHandler(OpenHelp);
            // InitializeComponent already subscribed DataReaderForm_Load, so on Load that handler
            // runs first and this one runs after it.
            Load += InsertSpacesDataReaderForm_Load;

            this.dataReader.OnOpenOpenTemplateLibrary = true;

            dataReader.bidBrowser.hideCopyRow = false;

            // After a row insertion in the grid, the browser's UI data is refreshed. Any failure
            // there is ignored.
            dataReader.bidBrowser.AfterInsert += bidBrowser_AfterInsert;
            dataReader.FileSourceChanged += dataReader_FileSourceChanged;
            // The context-menu item is built in code and inserted at index 2, so it sits after the
            // grid menu's first two existing items. Insert throws if the menu has fewer than two
            // items.
            this.menuItemDuplicateWithoutHvacId = new ToolStripMenuItem();

            this.menuItemDuplicateWithoutHvacId.Name = "menuItemDuplicateWithoutHvacId";
            this.menuItemDuplicateWithoutHvacId.Size = new System.Drawing.Size(203, 22);
            this.menuItemDuplicateWithoutHvacId.Text = Localization.GetString("menuItemDuplicateWithoutHvacId");
            this.menuItemDuplicateWithoutHvacId.Click += new System.EventHandler(this.menuItemDuplicateWithoutHvacId_Click);
            this.dataReader.bidBrowser.GridContextMenu.Items.Insert(2, this.menuItemDuplicateWithoutHvacId);

            // Localized texts replace the designer's literal button captions.
            buttonCancel.Text = Localization.GetString("buttonCancel");
            buttonOk.Text = Localization.GetString("buttonOk");

        }

        private void dataReader_FileSourceChanged(object sender, EventArgs e)
        {
            try
            {
                // Indexing _openFiles[0] throws when no file is open. The catch absorbs that, as
                // well as any read failure, leaving the mapping unchanged or null.
                if (!string.IsNullOrWhiteSpace(dataReader._openFiles[0]))
                {
                    if (File.Exists(dataReader._openFiles[0]))
                    {
                        // Cleared before the ref call so that the mapping is rebuilt from the new
                        // file rather than merged. If reading fails, lookups fall back to plain
                        // parameter names.
                        parameterMappingData = null;

                        GlobalParameters.GlobalParameters.ReadFileForParameterMapingData(dataReader._openFiles[0], ref parameterMappingData);
                    }
                }
            }
            catch
            {

            }
        }

        private void menuItemDuplicateWithoutHvacId_Click(object sender, EventArgs e)
        {
            // The document's display unit system is passed along with the control whose rows are
            // duplicated.
            CommonFunctions.DuplicateWithoutHvacId(this.dataReader, _document.DisplayUnitSystem);
        }

        private void bidBrowser_AfterInsert(object sender, EventArgs e)
        {
            try
            {
                // Failures while refreshing are swallowed so that a grid insert never breaks the
                // dialog.
                dataReader.bidBrowser.SetUiData();
            }
            catch
            {

            }
        }

        private void InsertSpacesDataReaderForm_Load(object sender, EventArgs e)
        {
            // Each showing starts from the neutral exit code. Buttons that choose an action
            // overwrite it before the form closes.
            ExitCode = FormExitCodes.ExitForm;

            if (DisableButtons)
            {
                DisableButtonsForForm();
            }

            try
            {
                // Link instances are collected first and then resolved into documents, so each
                // DocumentInfo can carry the instance whose transform maps link coordinates into
                // the host.
                List<Element> linkedDocs = AlvoNo.ElementUtils.DocumentUtils.GetLinkedDocumentsInstances(_document);

                this._allDocumentInformationData = DocumentInfo.GetLinkedDocumentsInformation(_document, AlvoNo.ElementUtils.DocumentUtils.GetLinkedDocumentsFromLinkElements(linkedDocs, _document));
            }
            catch
            {
                
            }

            // If collecting the links failed, an empty list is used so the host document can still
            // be added.
            if (this._allDocumentInformationData == null)
                this._allDocumentInformationData = new List<DocumentInfo>();

            // The host document is appended with no link instance, so the floor searches also
            // cover elements of the active document.
            this._allDocumentInformationData.Add(new DocumentInfo(_document, null));
        }

        /// <summary>
        /// Data Reader form
        /// </summary>
        /// <param name="uiApp">UIApplication</param>
        public InsertSpacesDataReaderForm(UIApplication uiApp) : this()
        {
            this._uiApp = uiApp;

            // The library folder name depends on the document's display unit system, so metric and
            // imperial projects open different template libraries.
            var libraryName = LibraryUtilities.GetLibraryName(uiApp.ActiveUIDocument.Document.DisplayUnitSystem);

            dataReader.LibraryDirectory = Path.Combine(LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation), libraryName);

            this._document = uiApp.ActiveUIDocument.Document;

            this.dataReader.UiApp = uiApp;

            // Limits what the data reader offers to entries containing the MEP spaces word.
            this.dataReader.MustContainWord = RoomSpaceGlobalParameters.wordMEPSpaces;

            this._phaseArray = uiApp.ActiveUIDocument.Document.Phases;

            // Captures the rooms selected in the active document when the form is constructed,
            // before any rows are loaded.
            ExtractSelectedRooms(uiApp);
            
            // Applies localized texts to the form and then separately to the grid browser.
            Ac.Mui.Localization.SetControlsText(this);

            Ac.Mui.Localization.SetControlText(dataReader.bidBrowser);
        }

        private void ExtractSelectedRooms(UIApplication uiApp)
        {
            UIDocument uiDoc = new UIDocument(uiApp.ActiveUIDocument.Document);

            var selectedElements = SelectionUtils.GetSelectionElements(uiApp.ActiveUIDocument);

            // The default mapping for the unit system is loaded only when none exists yet, so a
            // mapping read from a file is kept.
            if (parameterMappingData == null)
                parameterMappingData = GlobalParameters.GlobalParameters.GetParameterMappingData(uiApp.ActiveUIDocument.Document.DisplayUnitSystem);

            // Adds to the existing collections without clearing them, so calling it again, as Load
            // does after a room selection, appends the newly selected rooms.
            foreach (var element in selectedElements)
            {
                if (element != null && element is Room)
                {
                    if (_selectedRooms == null)
                        _selectedRooms = new Dictionary<string, List<Room>>();

                    if (_selectedRoomsWithoutHvacID == null)
                        _selectedRoomsWithoutHvacID = new List<Room>();

                    var room = element as Room;

                    Parameter parameter = null;

                    // When the mapping does not cover the HVAC ID tooltip name, the parameter is
                    // looked up by its plain name. Otherwise the mapped definition decides which
                    // room parameter holds the ID.
                    if(parameterMappingData == null || (parameterMappingData != null && !parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId)))
                    {
                        parameter = ParameterUtilsAc.GetParameter(room, RoomSpaceGlobalParameters.parameterName_HVACId);
                    }
                    else
                    {
                        parameter = this.parameterMappingData.GetParameterMapedDataByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId).GetParameterByMappingData(room);
                    }

                    // A room with an ID value joins the list for that ID. For example, two
                    // selected rooms whose ID reads "A1" end up together under the key "A1".
                    if (room != null && parameter != null && parameter.HasValue && this._selectedRooms != null)
                    {
                        if (!this._selectedRooms.ContainsKey(parameter.AsString()))
                        {
                            var onlyRoom = new List<Room>();

                            onlyRoom.Add(room);

                            this._selectedRooms.Add(parameter.AsString(), onlyRoom);
                        }
                        else
                        {
                            this._selectedRooms[parameter.AsString()].Add(room);
                        }
                    }
                    else if (room != null && parameter == null || (parameter != null && !parameter.HasValue))
                    {
                        _selectedRoomsWithoutHvacID.Add(room);
                    }
                }
            }
        }

        private void ExtractSelectedRoomsFromElementList()
        {
            // A null or empty list leaves the earlier groups untouched. Otherwise both collections
            // are cleared, so they reflect only this list.
            if (this.selectedRoomsFromModify != null && selectedRoomsFromModify.Count > 0)
            {
                if (_selectedRooms == null)
                    _selectedRooms = new Dictionary<string, List<Room>>();
                else
                    _selectedRooms.Clear();

                if (_selectedRoomsWithoutHvacID == null)
                    _selectedRoomsWithoutHvacID = new List<Room>();
                else
                    _selectedRoomsWithoutHvacID.Clear();

                foreach (var element in selectedRoomsFromModify)
                {
                    if (element != null && element is Room)
                    {
                        var room = element as Room;

                        Parameter parameter = null;

                        // Same lookup rule as ExtractSelectedRooms: a plain-name lookup unless the
                        // mapping covers the HVAC ID tooltip name.
                        if (parameterMappingData == null || (parameterMappingData != null && !parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId)))
                        {
                            parameter = ParameterUtilsAc.GetParameter(room, RoomSpaceGlobalParameters.parameterName_HVACId);
                        }
                        else
                        {
                            parameter = this.parameterMappingData.GetParameterMapedDataByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId).GetParameterByMappingData(room);
                        }

                        if (room != null && parameter != null && parameter.HasValue && this._selectedRooms != null)
                        {
                            if (!this._selectedRooms.ContainsKey(parameter.AsString()))
                            {
                                var onlyRoom = new List<Room>();

                                onlyRoom.Add(room);

                                this._selectedRooms.Add(parameter.AsString(), onlyRoom);
                            }
                            else
                            {
                                this._selectedRooms[parameter.AsString()].Add(room);
                            }
                        }
                        else if (room != null && parameter == null || (parameter != null && !parameter.HasValue))
                        {
                            _selectedRoomsWithoutHvacID.Add(room);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// DataReader form with form name
        /// </summary>
        /// <param name="uiApp">UIApplication</param>
        /// <param name="FormName">Name of Form</param>
        public InsertSpacesDataReaderForm(UIApplication uiApp, string FormName)
            : this(uiApp)
        {
            // The base title is kept separately because SetFormNameWithOpendFileName rebuilds the
            // title from it each time a file is opened.
            this.Text = FormName;
            this._formName = FormName;

            // These three grid events drive colouring. A new data source recolours the headers and
            // columns, while sorting and binding repaint the rows that already have spaces.
            this.dataReader.bidBrowser.DataGridView.DataSourceChanged += bidBrowser_DataSourceChanged;
            this.dataReader.bidBrowser.DataGridView.Sorted += new EventHandler(DataGridView_Sorted);
            this.dataReader.bidBrowser.DataGridView.DataBindingComplete += DataGridView_DataBindingComplete;
        }

        /// <summary>
        /// DataReader form with form name, initialDirectory, and initalFile
        /// When the user opens Explorer, initial directory will be opened
        /// </summary>
        /// <param name="uiApp">UIApplication</param>
        /// <param name="FormName">Name of Form</param>
        /// <param name="initialDirectory">Initial directory</param>
        /// <param name="initialFile">Initial File</param>
        public InsertSpacesDataReaderForm(UIApplication uiApp, string FormName, string initialDirectory, string initialFile)
            : this(uiApp, FormName)
        {
            this._initialDirectory = initialDirectory;

            this._initialFile = initialFile;

            // The data reader opens its file dialog at these paths.
            this.dataReader.InitialDirectoryPath = initialDirectory;

            this.dataReader.InitialFilePath = initialFile;
        }

        /// <summary>
        /// DataReader form with form name, initialDirectory, initalFile, configuration form name, and configuration file
        /// When the user opens Explorer, initial directory will be opened
        /// </summary>
        /// <param name="uiApp">UIApplication</param>
        /// <param name="FormName">Name of Form</param>
        /// <param name="initialDirectory">Initial directory</param>
        /// <param name="initialFile">Initial File</param>
        /// <param name="configurationFormName">Configuration form name</param>
        /// <param name="configurationFile">Configuration file</param>
        public InsertSpacesDataReaderForm(UIApplication uiApp, string FormName, string initialDirectory, string initialFile, string configurationFormName, string configurationFile)
            : this(uiApp, FormName, initialDirectory, initialFile)
        {
            // Stored for ConfigurationPlaceRoomSpaceForm, which every configuration helper in this
            // class constructs with these two values.
            this._configurationFormName = configurationFormName;
            this._configurationFile = configurationFile;
        }

        /// <summary>
        /// DataReader form with form name, initialDirectory, and initalFile
        /// When the user opens Explorer, initial directory will be opened
        /// </summary>
        /// <param name="uiApp">UIApplication</param>
        /// <param name="FormName">Name of Form</param>
        /// <param name="initialDirectory">Initial directory</param>
        /// <param name="initialFile">Initial File</param>
        /// <param name="configurationFormName">Configuration form name</param>
        /// <param name="configurationFile">Configuration file</param>
        /// <param name="InsertOnlyYellowFieldsToConfigure">Insert fields other than if data reader is called through Insert Spaces by Selected Room</param>
        public InsertSpacesDataReaderForm(UIApplication uiApp, string FormName, string initialDirectory, string initialFile, string configurationFormName, string configurationFile, bool InsertOnlyYellowFieldsToConfigure, bool hideButtonsForInsertByRoom = false)
            : this(uiApp, FormName, initialDirectory, initialFile, configurationFormName, configurationFile)
        {
            this.InsertOnlyYellowFieldsToConfigure = InsertOnlyYellowFieldsToConfigure;
            // The flag is set both on the form and on the data reader control, because the control
            // applies it when inserting fields.
            this.dataReader.InsertOnlyYellowFieldsToConfigure = InsertOnlyYellowFieldsToConfigure;
            this.hideButtonsForInsertByRoom = hideButtonsForInsertByRoom;
        }

        public InsertSpacesDataReaderForm(UIApplication uiApp, string FormName, string initialDirectory, string initialFile, string configurationFormName, string configurationFile, bool InsertOnlyYellowFieldsToConfigure, bool hideButtonsForInsertByRoom, List<Element> rooms)
            : this(uiApp, FormName, initialDirectory, initialFile, configurationFormName, configurationFile)
        {
            this.InsertOnlyYellowFieldsToConfigure = InsertOnlyYellowFieldsToConfigure;
            this.dataReader.InsertOnlyYellowFieldsToConfigure = InsertOnlyYellowFieldsToConfigure;
            this.hideButtonsForInsertByRoom = hideButtonsForInsertByRoom;
            // The chained constructors have already grouped the current selection. The given list
            // is used only when that produced no groups. For example, if two rooms were selected
            // in the view, the list passed here is ignored.
            this.selectedRoomsFromModify = rooms;
            if (this.selectedRoomsFromModify != null && selectedRoomsFromModify.Count > 0)
            {
                if (this._selectedRooms == null || (this._selectedRooms != null && this._selectedRooms.Count == 0))
                {
                    // implementation so it extracts values from rooms
                    ExtractSelectedRoomsFromElementList();
                }
            }            
        }
        #endregion
        public void InvokeDataTableInitializationForInitialFileInDataReader()
        {
            if(dataReader != null)
            {
                // Builds the table from the initial file and binds it to the grid. When the bound
                // table is a new object, DataSourceChanged fires and SetColors runs.
                dataReader.InitializeDataTableForInitialFile();

                if(dataReader.bidBrowser != null)
                    dataReader.bidBrowser.dataGridView.DataSource = dataReader.bidBrowser.DataTable;
            }
        }

        private void DataGridView_Sorted(object sender, EventArgs e)
        {
            // Sorting rebuilds the displayed row order, so the highlighting of rows with existing
            // spaces is applied again.
            ColorInsertedSpaces();
        }

        private void DataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            ColorInsertedSpaces();
        }

        /// <summary>
        /// Changes color of columns for datareader and datatable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bidBrowser_DataSourceChanged(object sender, EventArgs e)
        {
            // An empty column set means no data is bound yet, so parameter info and colours are
            // left alone.
            if (this.dataReader.bidBrowser.dataGridView.Columns.Count > 0)
            {
                this._dataReaderParameterInfo = dataReader.DataReaderParameterInfo;

                SetColors();
            }
        }

        private void SetColors()
        {
            // The title shows the first opened file. The count of opened files decides whether a
            // generic label replaces the name.
            if (dataReader != null && dataReader._openFiles != null && dataReader._openFiles.Count > 0)
                this._fileName = dataReader._openFiles[0];

            SetFormNameWithOpendFileName();

            foreach (DataGridViewColumn column in this.dataReader.bidBrowser.DataGridView.Columns)
            {
                // Header colours are reset first, so a column that has gained a parameter since
                // the last run loses its dark gray mark.
                column.HeaderCell.Style.BackColor = DefaultBackColor;

                // Columns whose name contains the ID header and that are not grouping fields
                // become light pink and read-only in the grid.
                if (column.Name.Contains(DataReaderGlobalParameters.header_ID) && !this.dataReader.bidBrowser.GroupFields.Contains(column.Name))
                {
                    this.dataReader.bidBrowser.DataGridView.Columns[column.Name].DefaultCellStyle.BackColor = Color.LightPink;
                    this.dataReader.bidBrowser.DataGridView.Columns[column.Name].ReadOnly = true;
                }
            }

            if (_dataReaderParameterInfo != null && _dataReaderParameterInfo.Count > 0)
            {
                List<string> parameters = new List<string>();

                List<string> stringParameters = new List<string>();

                // A column is a candidate for a new parameter when its mapping has
                // builtInParameter equal to -1 (BuiltInParameter.INVALID, meaning not built in),
                // or when no mapping exists at all. Columns mapped to built-in parameters, and
                // columns missing from a non-null mapping, are skipped.
                foreach (DataColumn col in this.dataReader.bidBrowser.DataTable.Columns)
                {
                    if(this.parameterMappingData != null && this.parameterMappingData.ContainsByColumnName(col.ColumnName) && (long)this.parameterMappingData.GetParameterMapedDataByColumnName(col.ColumnName).builtInParameter == (long)-1)
                    {
                        parameters.Add(col.ColumnName);
                    }
                    else if(this.parameterMappingData == null)
                    {
                        parameters.Add(col.ColumnName);
                    }
                }

                // A throwaway space is created inside a SubTransaction and rolled back, which only
                // tells which candidate names already exist as parameters on a space. The model is
                // left unchanged. SubTransaction needs a transaction already open, and if anything
                // fails the catch rolls back whatever was started.
                using (SubTransaction subTrans = new SubTransaction(this._uiApp.ActiveUIDocument.Document))
                {
                    subTrans.Start();

                    try
                    {
                        Phase phase = this._phaseArray[0];

                        var space = this._uiApp.ActiveUIDocument.Document.Create.NewSpace(phase);

                        // A random GUID name keeps the temporary space from clashing with names of
                        // existing spaces.
                        var spaceName = Guid.NewGuid();

                        space.Name = spaceName.ToString();

                        foreach (var par in ParameterUtilsAc.ParametersSet(space))
                        {
                            if (par != null && parameters.Contains(par.Definition.Name))
                            {
                                stringParameters.Add(par.Definition.Name);
                            }
                        }

                        // Rolled back on success as well, so the probe never leaves a space
                        // behind.
                        subTrans.RollBack();
                    }
                    catch
                    {
                        if (subTrans.GetStatus() == TransactionStatus.Started)
                        {
                            subTrans.RollBack();
                        }
                    }
                }

                Categories allCategories = _document.Settings.Categories;

                paramDefs = new Dictionary<string, Definition>();

                CategorySet catSet = new CategorySet();

                catSet.Insert(allCategories.get_Item(BuiltInCategory.OST_MEPSpaces));

                // Only columns with type information that are not already space parameters get a
                // definition, and every definition is bound to the MEP Spaces category.
                foreach (string p in parameters)
                {
                    if (_dataReaderParameterInfo.ContainsKey(p) && !stringParameters.Contains(p) && _dataReaderParameterInfo[p].parameterType != null)
                    {
                        // A separate word "id", compared case-insensitively, sends the parameter
                        // to Identity Data. For example "Supply Air Id" splits into three words
                        // and matches, while a single word such as "HVACID" does not, because at
                        // least two words are required.
                        string[] array = p.Split(' ');
                        bool foundId = false;

                        if (array.Length > 1)
                        {
                            for (int st = 0; st < array.Length; st++)
                            {
                                if (array[st].ToLower().Equals("id"))
                                {
                                    foundId = true;

                                    break;
                                }
                            }

                        }

                        try
                        {
                            if (foundId)
                            {
                                paramDefs[p] = new Definition(
                                p,
                                _dataReaderParameterInfo[p].parameterType,
                                catSet,
                                GroupTypeId.IdentityData,
                                true);
                            }
                            else
                            {
                                // Parameters without an ID word go to the group chosen on the data
                                // reader, or to Mechanical Airflow when none is chosen.
                                if (this.dataReader.PG_ParameterGroup == null)
                                {
                                    paramDefs[p] = new Definition(
                                    p,
                                    _dataReaderParameterInfo[p].parameterType,
                                    catSet,
                                    GroupTypeId.MechanicalAirflow,
                                    true);
                                }
                                else
                                {
                                    paramDefs[p] = new Definition(
                                    p,
                                    _dataReaderParameterInfo[p].parameterType,
                                    catSet,
                                    this.dataReader.PG_ParameterGroup,
                                    true);
                                } 
                            }
                        }
                        catch (Exception ex)
                        {
                            // A definition that cannot be built is reported and skipped, and the
                            // loop goes on with the remaining columns.
                            MessageBox.Show(ex.Message, GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }

                // The group name falls back to the component name and then to a fixed caption.
                // CheckSharedParameters fills the static result lists that are read right after
                // this call, so the two must stay in this order.
                if (String.IsNullOrEmpty(this.SharedParametersGroupName))
                {
                    string dialogBoxName = GetComponentName();

                    if (String.IsNullOrEmpty(dialogBoxName))
                        dialogBoxName = "RAS Manager";

                    SharedParameters.CheckSharedParameters(_document, RoomSpaceGlobalParameters.tools4RevitSharedFile, dialogBoxName, paramDefs, false, true);
                }
                else
                {
                    SharedParameters.CheckSharedParameters(_document, RoomSpaceGlobalParameters.tools4RevitSharedFile, SharedParametersGroupName, paramDefs, false, true);
                }

                List<string> existingParameters = SharedParameters.ExistingParametersList;

                List<string> notExModelParameters = SharedParameters.NotCreatedParameters;

                this.forCreationParamDefs = new Dictionary<string, Definition>();

                // Only visible, non-grouping columns whose parameters were not created are marked
                // dark gray and queued for creation.
                foreach (string s in notExModelParameters)
                {
                    if (this.dataReader.bidBrowser.dataGridView.Columns.Contains(s) && this.dataReader.bidBrowser.dataGridView.Columns[s].Visible && !this.dataReader.bidBrowser.GroupFields.Contains(s))
                    {
                        this.dataReader.bidBrowser.dataGridView.Columns[s].HeaderCell.Style.BackColor = Color.DarkGray;
                        this.forCreationParamDefs.Add(s, paramDefs[s]);
                    }
                }
            }
        }


        /// <summary>
        /// Change color of inserted rows
        /// </summary>
        private void ColorInsertedSpaces()
        {            
            try
            {
                // Nothing is painted until a table is bound and the grid has rows.
                if (this.dataReader.bidBrowser.DataTable != null && this.dataReader.bidBrowser.DataGridView != null && this.dataReader.bidBrowser.DataGridView.DataSource != null && this.dataReader.bidBrowser.DataGridView.Rows.Count > 0)
                {
                    // The cache of existing spaces is built once per form. Later placements add to
                    // it instead of scanning the model again.
                    if (this._spacesWithHVACID == null)
                    {
                        this._spacesWithHVACID = new Dictionary<string, List<Space>>();

                        CommonFunctions.ExtractExistingSpaces(_document, this._spacesWithHVACID, this.parameterMappingData);
                    }

                    if (this._spacesWithHVACID != null && this._spacesWithHVACID.Count > 0)
                    {
                        string rowName = RoomSpaceGlobalParameters.parameterName_HVACId;

                        // The grid column holding the ID is the mapped name when the mapping
                        // covers the HVAC ID tooltip name, otherwise the plain parameter name.
                        if (this.parameterMappingData != null && this.parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId))
                        {
                            rowName = this.parameterMappingData.GetParameterMapedDataByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId).Name;
                        }
                        
                        foreach (DataGridViewRow row in this.dataReader.bidBrowser.DataGridView.Rows)
                        {
                            // Rows whose ID already has a space are highlighted in every cell
                            // except grouping fields and the ID column itself. An exception, for
                            // example a null ID cell, ends the loop silently, leaving later rows
                            // unpainted.
                            if (this.dataReader.bidBrowser.DataGridView.Columns.Contains(rowName) && this._spacesWithHVACID.ContainsKey(row.Cells[rowName].Value.ToString()))
                            {
                                foreach (DataGridViewCell cell in row.Cells)
                                {
                                    if (!this.dataReader.bidBrowser.GroupFields.Contains(cell.OwningColumn.Name) && !cell.OwningColumn.Name.ToLower().Equals(rowName.ToLower()))
                                    {
                                        cell.Style.BackColor = Color.FromArgb(255, 220, 231, 163);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                
            }            
        }

        private void SetFormNameWithOpendFileName()
        {
            // Rebuilt from the base name on every call, so file names never pile up in the title.
            this.Text = this._formName;

            if (!String.IsNullOrEmpty(this._fileName))
            {
                // More than one open file shows a localized label instead of a name.
                if (dataReader._openFiles.Count > 1)
                {
                    this.Text += " - " + Ac.Mui.Localization.GetString("messageOpenedVariousFiles");
                }
                else
                {
                    // Only the last backslash-separated segment is shown. For example, a path
                    // ending in "\data\rooms.xlsx" adds " - rooms.xlsx" to the base title.
                    string[] fileNameSplit = this._fileName.Split('\\');

                    this.Text += " - " + fileNameSplit[fileNameSplit.Length - 1];
                }
            }
            else
            {
                this.Text = this._formName;
            }
        }

        #region Buttons

        /// <summary>
        /// OK button
        /// </summary>
        /// <param name="sender">Defaut parameter</param>
        /// <param name="e">Defaut parameter</param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // In the normal mode, OK only closes the modal dialog with an OK result and inserts
            // nothing.
            if(!this.hideButtonsForInsertByRoom)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                selectedRow = null;

                // A row counts as chosen when exactly one row is selected, or when the table has a
                // single row and any of its cells is selected.
                if (this.dataReader.bidBrowser.dataGridView.SelectedRows.Count == 1)
                {
                    selectedRow = this.dataReader.bidBrowser.dataGridView.SelectedRows[0];
                }
                else if (this.dataReader.bidBrowser.dataGridView.Rows.Count == 1 && this.dataReader.bidBrowser.dataGridView.SelectedCells.Count > 0)
                {
                    selectedRow = this.dataReader.bidBrowser.dataGridView.SelectedCells[0].OwningRow;
                }

                if (selectedRow == null)
                {
                    MessageBox.Show(GetString("messagePleaseSelectOnlyOneRow"), GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);

                    return;
                }

                // Missing shared parameters are created first, so the columns can be written onto
                // the new spaces.
                if (this.forCreationParamDefs != null && this.forCreationParamDefs.Count > 0)
                {
                    CreateSharedParametersFromColumns();
                }

                int spaceInserted = 0;

                // Places one space for each room without an HVAC ID, using the selected row's
                // values for all of them.
                foreach (Room r in _selectedRoomsWithoutHvacID)
                {
                    if (r != null)
                    {
                        try
                        {
                            Instance instance;
                            Level checkLevel;

                            // The level is resolved through the room's document or link instance,
                            // then replaced by the host level nearest the room level's elevation.
                            // If that refinement throws, the first result is kept.
                            CommonFunctions.ExtractLevelForRoomAndDocumentInstance(_documentsInfo, _document, r, out instance, out checkLevel);

                            if (checkLevel != null)
                            {
                                try
                                {
                                    checkLevel = LevelUtils.GetLevelByElevationOrNearest(r.Level().Elevation, false, _document);
                                }
                                catch
                                {

                                }
                            }

                            if (checkLevel != null)
                            {
                                // PlaceSpaceForRoom repeats the level check itself and returns the
                                // running count, which is incremented only when a space is kept.
                                spaceInserted = PlaceSpaceForRoom(spaceInserted, selectedRow, r);
                            }
                            else
                            {
                                MessageBox.Show(string.Format(GetString("messageLevelForRoomNotFound"), r.Name, r.Id.IntOrLong()), GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);                                
                            }
                        }
                        catch
                        {

                        }
                    }
                }

                // The count is exposed so the caller can report how many rooms without an ID
                // received spaces.
                this.InsertedSpacesWithoutHvac = spaceInserted;

                this.ExitCode = FormExitCodes.ExitForm;

                DialogResult = DialogResult.OK;
            }

            
        }

        private void buttonCreateProjectParameters_Click(object sender, EventArgs e)
        {
            // Rooms and spaces are made fully visible, so the space the caller places next can be
            // seen.
            ViewUtils.SetFullVisibilityForRoomsAndSpacesCategory(this._uiApp);

            selectedRow = null;

            if (this.dataReader.bidBrowser.dataGridView.SelectedRows.Count == 1)
            {
                selectedRow = this.dataReader.bidBrowser.dataGridView.SelectedRows[0];
            }
            else if (this.dataReader.bidBrowser.dataGridView.Rows.Count == 1 && this.dataReader.bidBrowser.dataGridView.SelectedCells.Count > 0)
            {
                selectedRow = this.dataReader.bidBrowser.dataGridView.SelectedCells[0].OwningRow;
            }

            if (selectedRow == null)
            {
                MessageBox.Show(GetString("messagePleaseSelectOnlyOneRow"), GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                
                return;
            }

            // Parameters are created before the dialog closes, while the grid columns are still
            // available.
            if (this.forCreationParamDefs != null && this.forCreationParamDefs.Count > 0)
            {
                CreateSharedParametersFromColumns();
            }

            // The browser's UI state is collected before closing. The Yes result with the
            // InsertSelectedSpace exit code tells the caller to place a space for selectedRow.
            this.dataReader.bidBrowser.CollectUiData();

            DialogResult = DialogResult.Yes;
            ExitCode = FormExitCodes.InsertSelectedSpace;
            Close();
        }

        private void CreateSharedParametersFromColumns()
        {
            // The shared parameter group name falls back to the component name and then to the
            // component's display name.
            if (String.IsNullOrEmpty(this.SharedParametersGroupName))
            {
                string dialogBoxName = GetComponentName();

                if (String.IsNullOrEmpty(dialogBoxName))
                    dialogBoxName = CurrentComponent.Component.DisplayName;

                DataReaderSharedParametersManager.CreateSharedParametersFromColumns(_document,
                BuiltInCategory.OST_MEPSpaces,
                RoomSpaceGlobalParameters.tools4RevitSharedFile,
                dialogBoxName,
                this.forCreationParamDefs,
                true);
            }
            else
            {
                DataReaderSharedParametersManager.CreateSharedParametersFromColumns(_document,
                BuiltInCategory.OST_MEPSpaces,
                RoomSpaceGlobalParameters.tools4RevitSharedFile,
                this.SharedParametersGroupName,
                this.forCreationParamDefs,
                true);
            }

            // Recomputes the colours and forCreationParamDefs, so columns whose parameters now
            // exist lose their gray header and are not created again.
            SetColors();
        }

        private void SetParameterFromDataGridView(Parameter param, string p, object value)
        {
            // A value is written only when the parameter is writable and its storage type matches
            // the column's data type. For example, a double parameter fed from a string column is
            // silently left unchanged.
            if (!param.IsReadOnly && param.StorageType == StorageType.Double && (this.dataReader.bidBrowser.DataTable.Columns[p].DataType.Equals(typeof(double))))
            {
                if (this._dataReaderParameterInfo.ContainsKey(p))
                {
                    // Doubles with unit information are converted from display units to internal
                    // units, first through the document's units and then through the display unit
                    // type. For example, 3.0 in a metre column becomes about 9.84 internal feet.
                    // If both conversions fail, the raw number is written.
                    if(this._dataReaderParameterInfo.ContainsKey(p) && this._dataReaderParameterInfo[p].displayUnitType != null)
                    {
                        try
                        {
                            double intrernalValue = 0d;

                            try
                            {
                                intrernalValue = MyUnit.CovertToAPI((double)value, _document, this._dataReaderParameterInfo[p].unitType);
                            }
                            catch
                            {
                                intrernalValue = MyUnit.CovertToAPI((double)value, this._dataReaderParameterInfo[p].displayUnitType);
                            }

                            value = intrernalValue;
                        }
                        catch
                        {

                        }
                    }
                }

                // An empty cell arrives as DBNull, so this cast throws. Each caller reports that
                // in a message box naming the column.
                param.Set((double)value);
            }
            else if (!param.IsReadOnly && param.StorageType == StorageType.String && this.dataReader.bidBrowser.DataTable.Columns[p].DataType.Equals(typeof(string)))
            {
                param.Set((string)value);
            }
            else if (!param.IsReadOnly && param.StorageType == StorageType.Integer && this.dataReader.bidBrowser.DataTable.Columns[p].DataType.Equals(typeof(int)))
            {
                param.Set((int)value);
            }
        }

        /// <summary>
        /// Cancel button
        /// </summary>
        /// <param name="sender">Defaut parameter</param>
        /// <param name="e">Defaut parameter</param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        
        /// <summary>
        /// Formload setting
        /// </summary>
        /// <param name="sender">Defaul parameter</param>
        /// <param name="e">Defaul parameter</param>
        private void DataReaderForm_Load(object sender, EventArgs e)
        {
            // Template-directory, save, save-view and add items are hidden, because this form only
            // reads data to insert spaces.
            dataReader.menuItemOpenTemplateDirectory.Visible = false;

            dataReader.menuItemSave.Visible = false;
            dataReader.menuItemSaveView.Visible = false;
            dataReader.menuItemAdd.Visible = false;

            this.buttonAutomaticalyInsert.Visible = false;

            // Disposing the button removes it from its layout panel. The automatic insert button
            // is only hidden unless insert-by-room mode disposes it too.
            this.buttonInsertBySelectedRoom.Dispose();

            if (this.hideButtonsForInsertByRoom)
            {
                this.buttonAutomaticalyInsert.Dispose();
                buttonCreateProjectParameters.Dispose();
            }

            // Per-showing state is reset, so a previous cancel or picked point cannot leak into
            // this run.
            _cancelInsert = false;

            this._pickedPoint = null;

            // The form was closed earlier so the user could select rooms. Now the new selection is
            // grouped and spaces are inserted at once. The flag is cleared first, so this happens
            // only on this Load.
            if (this.RoomSelectionInvoked)
            {
                this.RoomSelectionInvoked = false;

                ExtractSelectedRooms(this._uiApp);

                bool roomBoundingNotSet = false;

                InsertSpacesBySelectedRooms(ref roomBoundingNotSet, true);
            }

            if (this._uiApp != null && this._uiApp.Application != null && this._uiApp.ActiveUIDocument != null && this._uiApp.ActiveUIDocument.Document != null)
            {
                // Spaces cannot be placed in a family document, so inserting is disabled there.
                if (this._uiApp.ActiveUIDocument.Document.IsFamilyDocument)
                {
                    buttonCreateProjectParameters.Enabled = false;
                }
                else
                {
                    buttonCreateProjectParameters.Enabled = true;
                }

            }

            this.buttonCreateProjectParameters.Text = GetString("buttonInsertSelectedSpace");

            SetPosition();

            // Runs here and again in the second Load handler. Each call checks for null before
            // disposing a button.
            if (DisableButtons)
            {
                DisableButtonsForForm();
            }
        }

        private void DisableButtonsForForm()
        {
            // Removes the table, Excel export, generic and grouping buttons from the grid browser.
            if (this.dataReader.bidBrowser.buttonDrawTable != null)
            {
                this.dataReader.bidBrowser.buttonDrawTable.Dispose();
            }

            if (this.dataReader.bidBrowser.buttonExportToExcel != null)
            {
                this.dataReader.bidBrowser.buttonExportToExcel.Dispose();
            }

            if (this.dataReader.bidBrowser.btGeneric != null)
            {
                this.dataReader.bidBrowser.btGeneric.Dispose();
            }

            if (this.dataReader.bidBrowser.ConfigureGroupingButton != null)
            {
                this.dataReader.bidBrowser.ConfigureGroupingButton.Dispose();
            }
        }

        /// <summary>
        /// Save last form position
        /// </summary>
        /// <param name="sender">Defaul parameter</param>
        /// <param name="e">Defaul parameter</param>
        private void DataReaderForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stored in static fields, so the next instance of this form in the same process
            // reopens at the same place and size.
            locationX = Location.X;
            locationY = Location.Y;
            height = Height;
            width = Width;
        }

        private void SetPosition()
        {
            // An X of zero is taken to mean no earlier position, so the form opens at 100,100 with
            // its designer size. A form last closed at X zero therefore also falls back to
            // 100,100.
            if (locationX != 0)
            {
                Location = new Point(locationX, locationY);
                this.Size = new Size(width, height);
            }
            else
            {
                Location = new Point(100, 100);
            }
        }
        #endregion

        public void OpenHelp(object sender,
            System.Windows.Forms.HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        public FormExitCodes InsertSpace(XYZ placePoint)
        {
            // The floor elements from an earlier call are cleared, so offsets are never copied
            // from another location.
            upperElement = null;
            lowerElement = null;


            try
            {
                ViewUtils.SetFullVisibilityForRoomsAndSpacesCategory(this._uiApp);
            }
            catch
            {

            }

            try
            {
                // The active view's level serves both as the reference for floor searches and as
                // the default insertion level.
                _currentLevel = this._uiApp.ActiveUIDocument.ActiveView.GenLevel;

                this._pickedPoint = placePoint;

                this._reinsertSpace = false;

                // Raised half an internal foot, so the probe lies inside a room's height rather
                // than exactly on its floor plane.
                XYZ roomSearchPoint = new XYZ(placePoint.X, placePoint.Y, placePoint.Z + 0.5);

                Autodesk.Revit.DB.Architecture.Room room = this._document.GetRoomAtPoint(roomSearchPoint);

                List<Document> _allDocs = null;

                try
                {
                    _allDocs = AlvoNo.ElementUtils.DocumentUtils.GetAllDocuments(this._document);

                    // if no docs found, it is always a project document
                    if (_allDocs == null || (_allDocs != null && _allDocs.Count == 0))
                    {
                        _allDocs = new List<Document>();
                        _allDocs.Add(this._document);
                    }

                    // Every document returned by GetAllDocuments is probed. A room found in a
                    // later document replaces an earlier one, so the last match wins.
                    foreach (Document doc in _allDocs)
                    {
                        if (doc != null)
                        {
                            Autodesk.Revit.DB.Architecture.Room linkedRoom = doc.GetRoomAtPoint(roomSearchPoint);

                            if (linkedRoom != null)
                                room = linkedRoom;
                        }
                    }
                }
                catch
                {

                }                

                double limitOffset = 0d;
                double baseOffset = 0d;

                Level upperLimit = UpperLimit;

                Level insertionLevel = this._uiApp.ActiveUIDocument.ActiveView.GenLevel;

                InsertionLevel = insertionLevel;

                // get limit offset and baseoffset
                if (room != null)
                {
                    // With a room, the space uses the host levels nearest the room's level and
                    // upper limit elevations, plus the room's offsets.
                    if (room.Level() != null)
                    {
                        Level levelForRoomInsertion = LevelUtils.GetLevelByElevationOrNearest(room.Level().Elevation, false, this._document);

                        if (levelForRoomInsertion != null)
                        {
                            InsertionLevel = levelForRoomInsertion;

                            insertionLevel = levelForRoomInsertion;
                        }
                    }

                    if (room.UpperLimit != null)
                    {
                        Level upperLimitLevel = LevelUtils.GetLevelByElevationOrNearest(room.UpperLimit.Elevation, false, this._document);

                        if (upperLimitLevel != null)
                            upperLimit = upperLimitLevel;
                    }

                    limitOffset = room.LimitOffset;

                    baseOffset = room.BaseOffset;
                }

                // Without a room, the configuration form computes default levels and offsets
                // without being shown.
                if (room == null)
                {
                    CalculateInformationForSpace();

                    limitOffset = this.LimitOffset;

                    baseOffset = this.BaseOffset;
                }


                UV uvRoom = new UV(placePoint.X, placePoint.Y);

                // The space is created at the picked XY on the chosen level, and regeneration
                // makes its geometry available to the later checks.
                Space space = this._uiApp.ActiveUIDocument.Document.Create.NewSpace(insertionLevel, uvRoom);

                this._document.Regenerate();

                if (room != null)
                {

                    if (upperLimit != null)
                    {
                        try
                        {
                            space.UpperLimit = upperLimit;
                        }
                        catch
                        {

                        }
                    }

                    // With no upper limit, the limit offset becomes the room's upper offset plus
                    // its base offset. For example, an upper offset of 10 and a base offset of 0.5
                    // give 10.5.
                    try
                    {
                        double limitOffsetValue = room.LimitOffset;

                        if (space.UpperLimit == null)
                        {
                            Parameter parUpperOffset = ParameterUtilsAc.GetParameter(room, BuiltInParameter.ROOM_UPPER_OFFSET);
                            
                            if(parUpperOffset != null)
                            {
                                limitOffsetValue = parUpperOffset.AsDouble() + room.BaseOffset;
                            }
                        }

                        space.LimitOffset = limitOffsetValue;
                    }
                    catch
                    {
                        // If the assignment throws, the offset is retried after conversion through
                        // Document_Length_DUT_ToApi, and zero is the last fallback.
                        try
                        {
                            double LimitOffsetValue = AlvoNo.Revit.UnitUtilities.UnitsToApiConversionExtensionMethods.Document_Length_DUT_ToApi(limitOffset, this._document);

                            space.LimitOffset = LimitOffsetValue;
                        }
                        catch
                        {
                            space.LimitOffset = 0;
                        }
                    }

                    try
                    {
                        space.BaseOffset = room.BaseOffset;
                    }
                    catch
                    {
                        try
                        {
                            double BaseOffsetValue = AlvoNo.Revit.UnitUtilities.UnitsToApiConversionExtensionMethods.Document_Length_DUT_ToApi(baseOffset, this._document);

                            space.BaseOffset = BaseOffsetValue;
                        }
                        catch
                        {
                            space.BaseOffset = 0;
                        }
                    }

                    if (space != null)
                    {
                        // Every visible column except the GUID column and grouping fields is
                        // written to the space parameter of the same plain name, taking values
                        // from selectedRow.
                        foreach (DataGridViewColumn column in this.dataReader.bidBrowser.dataGridView.Columns)
                        {
                            if (!column.Name.ToLower().Equals(DataReaderGlobalParameters.columnName_Guid.ToLower()) && !this.dataReader.bidBrowser.GroupFields.Contains(column.Name) && column.Visible)
                            {
                                Parameter par = ParameterUtilsAc.GetParameter(space, column.Name);

                                if (par != null)
                                {
                                    try
                                    {
                                        SetParameterFromDataGridView(par, column.Name, this.selectedRow.Cells[column.Name].Value);
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message + "\n" + column.Name, GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error
                                            );
                                    }
                                }
                            }
                        }

                        Parameter hvacParameter = null;

                        if (parameterMappingData == null || (parameterMappingData != null && !parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId)))
                        {
                            hvacParameter = ParameterUtilsAc.GetParameter(space, RoomSpaceGlobalParameters.parameterName_HVACId);
                        }
                        else
                        {
                            hvacParameter = this.parameterMappingData.GetParameterMapedDataByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId).GetParameterByMappingData(space);
                        }

                        // The new space joins the HVAC ID cache, so row highlighting includes it.
                        // This happens only when the cache exists and the parameter has a value.
                        if (hvacParameter != null && this._spacesWithHVACID != null && hvacParameter.HasValue)
                        {
                            if (!this._spacesWithHVACID.ContainsKey(hvacParameter.AsString()))
                            {
                                List<Space> listWithSpace = new List<Space>();

                                listWithSpace.Add(space);

                                this._spacesWithHVACID.Add(hvacParameter.AsString(), listWithSpace);
                            }
                            else
                            {
                                this._spacesWithHVACID[hvacParameter.AsString()].Add(space);
                            }
                        }

                        if (room != null)
                        {
                            CommonFunctions.AssignRoomNameNumberComments(room, space, _uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
                        }
                    }
                }

                this._document.Regenerate();

                // Without a room, the floors above and below decide the level. A false result
                // returns the code that sends the caller back to the level settings.
                if (room == null)
                {
                    if (!CheckForLevelInPlacingPoint(space))
                    {
                        return FormExitCodes.ExitInvokeGoToRemoveSpaceLevelSettingInsertSpacesForm;
                    }

                    // If the check moved the insertion level, the provisional space is deleted and
                    // created again on the new InsertionLevel at the same XY.
                    if (_reinsertSpace)
                    {
                        if (space != null)
                        {
                            AlvoNo.ElementUtils.DocumentUtils.DeleteElement(this._document, space);
                        }

                        space = null;

                        space = this._uiApp.ActiveUIDocument.Document.Create.NewSpace(InsertionLevel, uvRoom);

                        this._document.Regenerate();
                    }

                    SpatialElementBoundaryOptions sOptions = new SpatialElementBoundaryOptions();
                    IList<IList<Autodesk.Revit.DB.BoundarySegment>> spaceBoundaries = space.GetBoundarySegments(sOptions);

                    // No boundary means the point is not enclosed. The user is told, and the form
                    // exits without applying heights or values.
                    if (spaceBoundaries == null || spaceBoundaries.Count < 1)
                    {
                        MessageBox.Show(GetString("messageNoBoundaryForSpace"), GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);

                        return FormExitCodes.ExitForm;
                    }

                    if (UpperLimit != null)
                    {
                        space.UpperLimit = UpperLimit;
                    }

                    try
                    {
                        // The offsets from the configuration are in display units and are
                        // converted to internal units before they are assigned.
                        double limitOffsetValue = AlvoNo.Revit.UnitUtilities.UnitsToApiConversionExtensionMethods.Document_Length_DUT_ToApi(limitOffset, this._document);

                        space.LimitOffset = limitOffsetValue;
                    }
                    catch
                    {


                    }

                    try
                    {
                        double baseOffsetValue = AlvoNo.Revit.UnitUtilities.UnitsToApiConversionExtensionMethods.Document_Length_DUT_ToApi(baseOffset, this._document);

                        space.BaseOffset = baseOffsetValue;
                    }
                    catch
                    {


                    }

                    // A wall base offset, or else a floor's height above its level, from the
                    // element above becomes the limit offset. It is already in internal units, and
                    // roofs are ignored.
                    if (upperElement != null && !(upperElement is RoofBase))
                    {
                        try
                        {
                            Parameter parameter = ParameterUtilsAc.GetParameter(upperElement, BuiltInParameter.WALL_BASE_OFFSET);

                            if(parameter == null)
                            {
                                parameter = ParameterUtilsAc.GetParameter(upperElement, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
                            }

                            if (parameter != null)
                            {
                                double limitOffsetValue = parameter.AsDouble();

                                space.LimitOffset = limitOffsetValue;
                            }

                        }
                        catch
                        {
                            
                        }
                    }

                    // The same lookup on the element below becomes the base offset, overriding the
                    // configured value.
                    if (lowerElement != null && !(lowerElement is RoofBase))
                    {
                        try
                        {
                            Parameter parameter = ParameterUtilsAc.GetParameter(lowerElement, BuiltInParameter.WALL_BASE_OFFSET);

                            if(parameter == null)
                            {
                                parameter = ParameterUtilsAc.GetParameter(lowerElement, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
                            }

                            if (parameter != null)
                            {
                                double baseOffsetValue = parameter.AsDouble();

                                space.BaseOffset = baseOffsetValue;
                            }

                        }
                        catch
                        {
                            
                        }
                    }

                    try
                    {
                        this._uiApp.ActiveUIDocument.RefreshActiveView();
                        this._uiApp.ActiveUIDocument.Document.Regenerate();
                    }
                    catch
                    {

                    }

                    if (space != null)
                    {
                        foreach (DataGridViewColumn column in this.dataReader.bidBrowser.dataGridView.Columns)
                        {
                            if (!column.Name.ToLower().Equals(DataReaderGlobalParameters.columnName_Guid.ToLower()) && !this.dataReader.bidBrowser.GroupFields.Contains(column.Name) && column.Visible)
                            {
                                Parameter par = ParameterUtilsAc.GetParameter(space, column.Name);

                                if (par != null)
                                {
                                    try
                                    {
                                        SetParameterFromDataGridView(par, column.Name, this.selectedRow.Cells[column.Name].Value);
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message + "\n" + column.Name, GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error
                                            );
                                    }
                                }
                            }
                        }

                        Parameter hvacParameter = null;

                        if (parameterMappingData == null || (parameterMappingData != null && !parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId)))
                        {
                            hvacParameter = ParameterUtilsAc.GetParameter(space, RoomSpaceGlobalParameters.parameterName_HVACId);
                        }
                        else
                        {
                            hvacParameter = this.parameterMappingData.GetParameterMapedDataByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId).GetParameterByMappingData(space);
                        }

                        if (hvacParameter != null && this._spacesWithHVACID != null && hvacParameter.HasValue)
                        {
                            if (!this._spacesWithHVACID.ContainsKey(hvacParameter.AsString()))
                            {
                                List<Space> listWithSpace = new List<Space>();

                                listWithSpace.Add(space);

                                this._spacesWithHVACID.Add(hvacParameter.AsString(), listWithSpace);
                            }
                            else
                            {
                                this._spacesWithHVACID[hvacParameter.AsString()].Add(space);
                            }
                        }


                        if (room != null)
                        {
                            CommonFunctions.AssignRoomNameNumberComments(room, space, _uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
                        }
                    }

                    // GotoLevelView is returned once and the flag cleared. Otherwise the code
                    // tells the caller that a space was inserted.
                    if (GoToLevelView)
                    {
                        this.GoToLevelView = false;

                        return FormExitCodes.GotoLevelView;
                    }
                    else
                    {
                        return FormExitCodes.SpaceInsertedSaveFormExitedRemoveSelectedRoom;
                    }
                }
                else
                {
                    return FormExitCodes.SpaceInsertedSaveFormExitedRemoveSelectedRoom;
                }
            }
            catch (Exception ex)
            {
                // Any failure clears the picked point, shows the message and sends the caller back
                // to the level settings.
                this._pickedPoint = null;

                MessageBox.Show(ex.Message, GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return FormExitCodes.ExitInvokeGoToRemoveSpaceLevelSettingInsertSpacesForm;
            }
        }

        public void SetValuesFromDataGridViewForSpace(Space placedSpace)
        {
            // Fills a space placed by the caller from selectedRow. Unlike the other fill loops, it
            // resolves each column through the mapping when the column is mapped.
            if (placedSpace != null)
            {
                foreach (DataGridViewColumn column in this.dataReader.bidBrowser.dataGridView.Columns)
                {
                    if (!column.Name.ToLower().Equals(DataReaderGlobalParameters.columnName_Guid.ToLower()) && !this.dataReader.bidBrowser.GroupFields.Contains(column.Name) && column.Visible)
                    {
                        Parameter par = null;

                        if(this.parameterMappingData == null || (this.parameterMappingData != null && !this.parameterMappingData.ContainsByColumnName(column.Name)))
                        {
                            par = ParameterUtilsAc.GetParameter(placedSpace, column.Name);
                        }
                        else
                        {
                            par = this.parameterMappingData.GetParameterMapedDataByColumnName(column.Name).GetParameterByMappingData(placedSpace);
                        }

                        if (par != null)
                        {
                            try
                            {
                                SetParameterFromDataGridView(par, column.Name, this.selectedRow.Cells[column.Name].Value);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message + "\n" + column.Name, GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error
                                    );
                            }
                        }
                    }
                }

                Parameter hvacParameter = null;

                if (parameterMappingData == null || (parameterMappingData != null && !parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId)))
                {
                    hvacParameter = ParameterUtilsAc.GetParameter(placedSpace, RoomSpaceGlobalParameters.parameterName_HVACId);
                }
                else
                {
                    hvacParameter = this.parameterMappingData.GetParameterMapedDataByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId).GetParameterByMappingData(placedSpace);
                }

                if (hvacParameter != null && this._spacesWithHVACID != null && hvacParameter.HasValue)
                {
                    if (!this._spacesWithHVACID.ContainsKey(hvacParameter.AsString()))
                    {
                        List<Space> listWithSpace = new List<Space>();

                        listWithSpace.Add(placedSpace);

                        this._spacesWithHVACID.Add(hvacParameter.AsString(), listWithSpace);
                    }
                    else
                    {
                        this._spacesWithHVACID[hvacParameter.AsString()].Add(placedSpace);
                    }
                }

                
                // Room name, number and comments are copied only when the caller has set
                // extractedRoom.
                if (this.extractedRoom != null)
                {
                    CommonFunctions.AssignRoomNameNumberComments(this.extractedRoom, placedSpace, _uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
                }
            }
        }

        private void ConfigurationFormInvoke()
        {
            ConfigurationPlaceRoomSpaceForm frm;

            // The dialog is reopened in a loop. OK takes its values and returns, Yes lets the user
            // pick an element to take its level, and any other result cancels.
            while (true)
            {
                frm = new ConfigurationPlaceRoomSpaceForm(this._uiApp, _configurationFormName, _configurationFile);

                if (InsertionLevel != null)
                    frm.InsertionLevel = InsertionLevel;
                else
                    frm.InsertionLevel = this._uiApp.ActiveUIDocument.ActiveView.GenLevel;

                if (UpperLimit != null)
                {
                    frm.UpperLimit = UpperLimit;
                }

                if(this.useUpperLimit)
                {
                    frm.useUpperLimit = true;
                }

                frm.BaseOffset = BaseOffset;

                frm.LimitOffset = LimitOffset;

                var res = frm.ShowDialog();

                if (res == DialogResult.OK)
                {
                    this.useUpperLimit = false;
                    
                    InsertionLevel = frm.InsertionLevel;
                    UpperLimit = frm.UpperLimit;
                    LimitOffset = frm.LimitOffset;
                    BaseOffset = frm.BaseOffset;
                    defaultH = frm._defaultH;

                    ViewUtils.SetFullVisibilityForRoomsAndSpacesCategory(this._uiApp);

                    GoToLevelView = frm.GoToLevelView;

                    frm.Close();

                    return;
                }

                if (res != DialogResult.Yes)
                {
                    break;
                }

                this.useUpperLimit = false;

                Document doc = this._uiApp.ActiveUIDocument.Document;
                UIDocument uiDoc = new UIDocument(doc);

                try
                {
                    while (true)
                    {
                        Reference r = null;
                        // Picking repeats until the picked element yields a level. Cancelling the
                        // pick throws, which the catch absorbs before the dialog opens again.
                        r = uiDoc.Selection.PickObject(ObjectType.Element);

                        var levelFromElement = LevelUtils.GetLevel(doc.GetElement(r));

                        if (levelFromElement != null)
                        {
                            frm.InsertionLevel = levelFromElement;

                            InsertionLevel = levelFromElement;
                            break;
                        }
                        else
                        {
                            MessageBox.Show(GetString("messageNoLevel"), GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }

                    frm.Close();
                }
                catch
                {
                    this.useUpperLimit = false;

                    frm.Close();
                }
            }

            // Reached only when the dialog ends without OK or Yes, so the insertion is marked as
            // cancelled.
            this.useUpperLimit = false;

            _cancelInsert = true;

            frm.Close();
        }

        private void buttonAutomaticalyInsert_Click(object sender, EventArgs e)
        {
            // Runs only when the table has rows. The grid is recoloured afterwards to show the new
            // spaces.
            if (this.dataReader.bidBrowser.DataTable != null && this.dataReader.bidBrowser.DataTable.Rows.Count > 0)
            {
                ViewUtils.SetFullVisibilityForRoomsAndSpacesCategory(this._uiApp);

                AutomaticalyPlaceSpaces(false);

                ColorInsertedSpaces();
            }
        }

        public void AutomaticalyPlaceSpaces(bool messageWithConfirmation = false)
        {
            // Reset first, so only an OK in the confirmation summary leaves it true.
            this.confirmInsertion = false;

            if (this.dataReader.bidBrowser.DataTable != null && this.dataReader.bidBrowser.DataTable.Rows.Count > 0)
            {
                Dictionary<string, List<Room>> roomsWithHVACID = new Dictionary<string, List<Room>>();
                try
                {
                    // The ID column is the mapped name when the mapping covers the HVAC ID tooltip
                    // name. Without that column, rooms are only counted and a message says the
                    // column is required.
                    string rowName = RoomSpaceGlobalParameters.parameterName_HVACId;

                    if (this.parameterMappingData != null && this.parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId))
                    {
                        rowName = this.parameterMappingData.GetParameterMapedDataByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId).Name;
                    }

                    if (this.dataReader.bidBrowser.DataTable.Columns.Contains(rowName))
                    {
                        this._documentsInfo = null;

                        // Collects rooms by HVAC ID across documents and returns a count that the
                        // summary shows next to the number of inserted spaces.
                        int roomsInsFromDocument = CommonFunctions.ExtractExistingRooms(_document, roomsWithHVACID, true, this.parameterMappingData);

                        this._documentsInfo = DocumentInfo.GetAllDocumentsInformation(this._document);

                        // Rooms that already have a space at their location are dropped, so reruns
                        // do not duplicate spaces.
                        RemoveRoomsWithSpaces(roomsWithHVACID);

                        int spaceInserted = 0;

                        if (roomsWithHVACID != null && roomsWithHVACID.Count > 0)
                        {
                            if (this.forCreationParamDefs != null && this.forCreationParamDefs.Count > 0)
                            {
                                CreateSharedParametersFromColumns();
                            }

                            try
                            {
                                bool showNoLevelRoomsMessage = true;

                                bool roomBoundingNotSet = false;

                                bool anyLinkedDocument = false;

                                // Whether any link exists decides if room-bounding settings of
                                // links need checking.
                                if (this._uiApp != null)
                                {
                                    var linkedDocs = AlvoNo.ElementUtils.DocumentUtils.GetLinkedDocuments(this._uiApp.ActiveUIDocument.Document);

                                    if (linkedDocs != null && linkedDocs.Count > 0)
                                    {
                                        anyLinkedDocument = true;

                                        linkedDocs.Clear();
                                    }

                                }

                                var viewPhase = PhaseUtils.GetPhase(this._uiApp.ActiveUIDocument.ActiveView);

                                // Each table row whose ID matches rooms places a space for every
                                // such room. A second row with the same ID finds the space at the
                                // point and skips it.
                                foreach (DataRow row in this.dataReader.bidBrowser.DataTable.Rows)
                                {
                                    string hVacId = row[rowName].ToString();

                                    if (!string.IsNullOrEmpty(hVacId) && roomsWithHVACID.ContainsKey(hVacId))
                                    {
                                        foreach (Room r in roomsWithHVACID[hVacId])
                                        {
                                            if (r != null)
                                            {
                                                if (r.Level() != null)
                                                {
                                                    Phase roomPhase = PhaseUtils.GetPhase(r);

                                                    // A room is handled when its phase name equals the
                                                    // view's phase, or when either phase is unknown.
                                                    if (viewPhase == null || roomPhase == null || (roomPhase != null && roomPhase.Name == viewPhase.Name))
                                                    {
                                                        Instance elementInstance;

                                                        Level levelToPlaceSpace;

                                                        CommonFunctions.ExtractLevelForRoomAndDocumentInstance(_documentsInfo, _document, r, out elementInstance, out levelToPlaceSpace);

                                                        if (levelToPlaceSpace != null)
                                                        {
                                                            try
                                                            {
                                                                levelToPlaceSpace = LevelUtils.GetLevelByElevationOrNearest(r.Level().Elevation, false, _document);
                                                            }
                                                            catch
                                                            {

                                                            }
                                                        }

                                                        if (levelToPlaceSpace != null)
                                                        {
                                                            // The room-bounding check runs only until the first
                                                            // link lacking it is found, and then stays true for
                                                            // the summary.
                                                            if (anyLinkedDocument && !roomBoundingNotSet)
                                                            {
                                                                roomBoundingNotSet = Functions.CommonFunctions.CheckIfRoomBoundingForElementIsSet(this._documentsInfo, roomBoundingNotSet, r);
                                                            }

                                                            spaceInserted = PlaceSpaceForRoom(spaceInserted, row, r);
                                                        }
                                                        else
                                                        {
                                                            if (showNoLevelRoomsMessage)
                                                            {
                                                                // Yes suppresses this question for later rooms, No
                                                                // asks again for the next room, and Cancel ends the
                                                                // whole run without a summary.
                                                                DialogResult dialogResultOnlyThisLevel = MessageBox.Show(string.Format(GetString("messageLevelForRoomNotFoundYesNoCancel"), r.Name, r.Id.IntOrLong()), GetComponentName(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);

                                                                if (dialogResultOnlyThisLevel == DialogResult.Cancel)
                                                                {
                                                                    this.confirmInsertion = false;

                                                                    return;
                                                                }
                                                                else if (dialogResultOnlyThisLevel == DialogResult.Yes)
                                                                {
                                                                    showNoLevelRoomsMessage = false;
                                                                }
                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // Without confirmation, the summary is only informative. With it,
                                // OK sets confirmInsertion for the caller.
                                if (!messageWithConfirmation)
                                {
                                    string messageInsertedSpaces = string.Format(GetString("messageInsertedSpaces"), spaceInserted, roomsInsFromDocument);

                                    if (roomBoundingNotSet)
                                    {
                                        messageInsertedSpaces = messageInsertedSpaces + "\n" + GetString("messagePleaseCheckYourLinkedDocumentProperties");
                                    }

                                    MessageBox.Show(messageInsertedSpaces, this._formName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    string messageInsertedSpaces = string.Format(GetString("messageInsertedSpaces"), spaceInserted, roomsInsFromDocument);

                                    if (roomBoundingNotSet)
                                    {
                                        messageInsertedSpaces = messageInsertedSpaces + "\n" + GetString("messagePleaseCheckYourLinkedDocumentProperties");
                                    }

                                    if (MessageBox.Show(messageInsertedSpaces, this._formName, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                                    {
                                        this.confirmInsertion = true;
                                    }
                                }


                                // The headers are recomputed first, then the rows with spaces are
                                // highlighted.
                                SetColors();

                                ColorInsertedSpaces();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, GetString("messageBoxCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            MessageBox.Show(string.Format(GetString("messageInsertedSpaces"), 0, roomsInsFromDocument), this._formName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        int roomsInsFromDocument = CommonFunctions.ExtractExistingRooms(_document, roomsWithHVACID, true, this.parameterMappingData);

                        MessageBox.Show(string.Format(GetString("messageInsertedSpaces"), 0, roomsInsFromDocument.ToString() + "\n" + GetString("messageColumnHVACIDMustExist")), this._formName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch
                {

                }

                ColorInsertedSpaces();
            }
        }

        private void RemoveRoomsWithSpaces(Dictionary<string, List<Room>> roomsWithHVACID)
        {
            List<Document> _allDocs = null;

            try
            {
                _allDocs = AlvoNo.ElementUtils.DocumentUtils.GetAllDocuments(this._document);
            }
            catch
            {

            }

            // Each ID's list is filtered separately, and an exception ends only the filtering of
            // that list.
            foreach (var item in roomsWithHVACID)
            {
                if (item.Value != null && item.Value.Count > 0)
                {
                    try
                    {
                        for (int i = 0; i < item.Value.Count; i++)
                        {
                            Room r = item.Value[i];

                            if (r != null && r.Location != null && r.Location is LocationPoint)
                            {
                                XYZ spacePoint = (r.Location as LocationPoint).Point;

                                // Half an internal foot above the room's location point, so the
                                // probe falls inside a space's volume.
                                spacePoint = new XYZ(spacePoint.X, spacePoint.Y, spacePoint.Z + 0.5);
                                // Space inside is found for certain room, remove room from dictionary

                                if (_allDocs == null || (_allDocs != null && _allDocs.Count == 0))
                                {
                                    _allDocs = new List<Document>();
                                    _allDocs.Add(this._document);
                                }

                                foreach (Document doc in _allDocs)
                                {
                                    if (doc != null && doc.GetSpaceAtPoint(spacePoint) != null)
                                    {
                                        // After a removal, i is set to -1 so the loop restarts at
                                        // index 0. For example, in [A, B, C] removing B leaves [A,
                                        // C] and the scan rescans from A.
                                        item.Value.RemoveAt(i);

                                        i = -1;

                                        break;
                                    }
                                }

                            }
                            else
                            {
                                // Rooms without a point location, such as unplaced rooms, are
                                // removed as well, since they give no point to place a space.
                                item.Value.RemoveAt(i);

                                i = -1;
                            }
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Removes rooms whose number is already assigned to an existing space
        /// </summary>
        /// <param name="roomsWithHVACID"></param>
        private void RemoveRoomsWithSpacesByRoomNumber(Dictionary<string, List<Room>> roomsWithHVACID)
        {
            List<string> foundRooms = new List<string>();

            // Builds a list of room numbers associated with cached spaces. This needs
            // _spacesWithHVACID to have been built.
            foreach (var item in this._spacesWithHVACID)
            {
                List<Space> spacesForSpecificHVACID = item.Value;

                if (spacesForSpecificHVACID != null)
                {
                    foreach (Space space in spacesForSpecificHVACID)
                    {
                        if (space != null)
                        {
                            Parameter hvacSpace = ParameterUtilsAc.GetParameter(space, BuiltInParameter.SPACE_ASSOC_ROOM_NUMBER);

                            if (hvacSpace != null && hvacSpace.HasValue && hvacSpace.StorageType == StorageType.String)
                            {
                                foundRooms.Add(hvacSpace.AsString());
                            }
                        }
                    }
                }
            }

            foreach (var item in roomsWithHVACID)
            {
                List<Room> roomsForSpecificHVACID = item.Value;

                if (roomsForSpecificHVACID != null)
                {
                    // A room whose number appears in that list is removed, and the scan restarts
                    // from index 0 as in RemoveRoomsWithSpaces.
                    for (int i = 0; i < roomsForSpecificHVACID.Count; i++)
                    {
                        Parameter roomNumber = ParameterUtilsAc.GetParameter(roomsForSpecificHVACID[i], BuiltInParameter.ROOM_NUMBER);

                        if (roomNumber != null && roomNumber.HasValue && roomNumber.StorageType == StorageType.String)
                        {
                            if (foundRooms.Contains(roomNumber.AsString()))
                            {
                                item.Value.RemoveAt(i);

                                i = -1;
                            }
                        }
                    }
                }
            }
        }

        private void buttonInsertBySelectedRoom_Click(object sender, EventArgs e)
        {
            ViewUtils.SetFullVisibilityForRoomsAndSpacesCategory(this._uiApp);

            // With no selected rooms, the user may close the form to pick rooms. The Yes result
            // with InvokeRoomSelection tells the caller to do so and reopen the form.
            if (this._selectedRooms == null || (this._selectedRooms != null && this._selectedRooms.Count == 0))
            {
                if (MessageBox.Show(GetString("messagePleaseSelectOneRoom"), GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                {
                    RoomSelectionInvoked = true;

                    ExitCode = FormExitCodes.InvokeRoomSelection;

                    DialogResult = DialogResult.Yes;

                    Close();
                }
            }
            else
            {
                bool roomBoundingNotSet = false;

                InsertSpacesBySelectedRooms(ref roomBoundingNotSet, true);
            }
        }

        public int InsertSpacesBySelectedRooms(ref bool roomBoundingNotSet, bool showMessage = true)
        {
            int spaceInserted = 0;

            List<Document> _allDocs = null;

            try
            {
                _allDocs = AlvoNo.ElementUtils.DocumentUtils.GetAllDocuments(this._document);
            }
            catch
            {

            }

            // The ID column name follows the mapping when it covers the HVAC ID tooltip name.
            string rowName = RoomSpaceGlobalParameters.parameterName_HVACId;

            if (this.parameterMappingData != null && this.parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId))
            {
                rowName = this.parameterMappingData.GetParameterMapedDataByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId).Name;
            }

            // Needs selected rooms, a table with rows and the ID column. Otherwise one of the
            // messages below explains what is missing, or nothing is shown when only the selection
            // is empty.
            if (this._selectedRooms != null && this._selectedRooms.Count > 0 && this.dataReader.bidBrowser.DataTable != null && this.dataReader.bidBrowser.DataTable.Rows.Count > 0 && this.dataReader.bidBrowser.DataTable.Columns.Contains(rowName))
            {
                if (this.forCreationParamDefs != null && this.forCreationParamDefs.Count > 0)
                {
                    CreateSharedParametersFromColumns();
                }

                // Counts the non-null selected rooms, for the summary's second number.
                int selectedRoomsCount = 0;

                foreach (var item in this._selectedRooms)
                {
                    List<Room> listRoom = item.Value;

                    if (listRoom != null && listRoom.Count > 0)
                    {
                        foreach (Room r in listRoom)
                        {
                            if (r != null)
                            {
                                selectedRoomsCount++;
                            }
                        }
                    }
                }

                try
                {
                    // Rooms whose ID has no table row are moved to the list without an ID, so the
                    // OK button can still give them a space.
                    HashSet<string> foundSpaceHvacIds = new HashSet<string>();

                    for (int i = 0; i < this.dataReader.bidBrowser.DataTable.Rows.Count; i++)
                    {
                        if (!foundSpaceHvacIds.Contains(this.dataReader.bidBrowser.DataTable.Rows[i][rowName].ToString()))
                        {
                            foundSpaceHvacIds.Add(this.dataReader.bidBrowser.DataTable.Rows[i][rowName].ToString());
                        }
                    }

                    foreach (var roomItem in this._selectedRooms)
                    {
                        if (roomItem.Key != null && !foundSpaceHvacIds.Contains(roomItem.Key))
                        {
                            foreach (Room r in roomItem.Value)
                            {
                                if (r != null)
                                {
                                    this._selectedRoomsWithoutHvacID.Add(r);
                                }
                            }
                        }
                    }

                    roomBoundingNotSet = false;

                    {
                        bool anyLinkedDocument = false;

                        var linkedDocs = AlvoNo.ElementUtils.DocumentUtils.GetLinkedDocuments(_document);

                        if (linkedDocs != null && linkedDocs.Count > 0)
                        {
                            anyLinkedDocument = true;

                            linkedDocs.Clear();
                        }

                        foreach (DataRow row in this.dataReader.bidBrowser.DataTable.Rows)
                        {
                            string hVacId = row[rowName].ToString();

                            if (this._selectedRooms.ContainsKey(hVacId))
                            {
                                List<Room> roomList = this._selectedRooms[hVacId];

                                if (roomList != null && roomList.Count > 0)
                                {
                                    foreach (Autodesk.Revit.DB.Architecture.Room r in roomList)
                                    {
                                        var roomPhase = Functions.CommonFunctions.GetPhaseForSearchBySpatialElement(r, this._uiApp);

                                        if (r != null)
                                        {
                                            #region find if space is already inserted on the location
                                            // Starts true and is cleared when a space already
                                            // occupies the room's point, so true means the room
                                            // still needs a space. Rooms without a point location
                                            // are cleared too. If the check throws, it stays true.
                                            bool anySpaceFound = true;
                                            try
                                            {
                                                if (r != null && r.Location != null && r.Location is LocationPoint)
                                                {
                                                    XYZ roomSearchPoint = (r.Location as LocationPoint).Point;

                                                    roomSearchPoint = new XYZ(roomSearchPoint.X, roomSearchPoint.Y, roomSearchPoint.Z + 0.5);

                                                    if (_allDocs == null || (_allDocs != null && _allDocs.Count == 0))
                                                    {
                                                        _allDocs = new List<Document>();
                                                        _allDocs.Add(this._document);
                                                    }

                                                    foreach (Document doc in _allDocs)
                                                    {
                                                        if (doc != null)
                                                        {
                                                            bool documentIsLinked = AlvoNo.ElementUtils.DocumentUtils.IsDocumentLinked(doc, this._uiApp.ActiveUIDocument.Document);

                                                            // Spaces are searched with the room's phase taking
                                                            // priority, and with a flag telling whether the
                                                            // document is a link.
                                                            var spaceAtPointWithPhasePriority = AlvoNo.ElementUtils.SpatialElementUtils.GetSpaceAtPointWithPhasePriority(roomSearchPoint, doc, roomPhase, documentIsLinked);

                                                            if (spaceAtPointWithPhasePriority != null)
                                                            {
                                                                anySpaceFound = false;
                                                                break;
                                                            }
                                                        }
                                                    }

                                                }
                                                else
                                                {
                                                    anySpaceFound = false;
                                                }
                                            }
                                            catch
                                            {

                                            }
                                            #endregion

                                            if (anySpaceFound)
                                            {
                                                Instance elementInstance;

                                                Level levelToPlaceSpace;

                                                CommonFunctions.ExtractLevelForRoomAndDocumentInstance(_documentsInfo, _document, r, out elementInstance, out levelToPlaceSpace);

                                                if (levelToPlaceSpace != null)
                                                {
                                                    try
                                                    {
                                                        levelToPlaceSpace = LevelUtils.GetLevelByElevationOrNearest(r.Level().Elevation, false, _document);
                                                    }
                                                    catch
                                                    {

                                                    }
                                                }

                                                if (levelToPlaceSpace != null)
                                                {
                                                    if (anyLinkedDocument && !roomBoundingNotSet)
                                                    {
                                                        roomBoundingNotSet = Functions.CommonFunctions.CheckIfRoomBoundingForElementIsSet(this._documentsInfo, roomBoundingNotSet, r);
                                                    }

                                                    // The DataRow overload repeats the level and
                                                    // occupancy checks and fills parameters from this
                                                    // table row.
                                                    spaceInserted = PlaceSpaceForRoom(spaceInserted, row, r);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The summary reports inserted spaces against selected rooms, plus a hint
                        // when a link lacks room bounding.
                        if (showMessage)
                        {
                            string messageInsertedSpaces = string.Format(GetString("messageInsertedSpacesByRoom"), spaceInserted, selectedRoomsCount);

                            if (roomBoundingNotSet)
                            {
                                messageInsertedSpaces = messageInsertedSpaces + "\n" + GetString("messagePleaseCheckYourLinkedDocumentProperties");
                            }

                            MessageBox.Show(messageInsertedSpaces, this._formName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        // Refreshing and regenerating shows the new spaces before the grid is
                        // recoloured.
                        try
                        {
                            this._uiApp.ActiveUIDocument.RefreshActiveView();
                            this._uiApp.ActiveUIDocument.Document.Regenerate();
                        }
                        catch
                        {

                        }

                        try
                        {
                            SetColors();

                            ColorInsertedSpaces();
                        }
                        catch
                        {

                        }

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, GetString("messageBoxCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (this.dataReader.bidBrowser.DataTable != null && !this.dataReader.bidBrowser.DataTable.Columns.Contains(rowName))
            {
                MessageBox.Show(GetString("messageColumnHVACIDMustExist"), GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (this.dataReader.bidBrowser.DataTable == null)
            {
                MessageBox.Show(GetString("messageNoDataToProcess"), GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            return spaceInserted;
        }

        /// <summary>
        /// Finds instance level or instance level or document level for room to place space on the same level
        /// </summary>
        /// <param name="spaceInserted"></param>
        /// <param name="row"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        private int PlaceSpaceForRoom(int spaceInserted, DataRow row, Autodesk.Revit.DB.Architecture.Room r)
        {
            try
            {
                Instance elementInstance;

                Level levelToPlaceSpace;

                // Resolves the level and any link instance for the room, then snaps to the host
                // level nearest the room level's elevation.
                CommonFunctions.ExtractLevelForRoomAndDocumentInstance(_documentsInfo, _document, r, out elementInstance, out levelToPlaceSpace);
                
                if (levelToPlaceSpace != null)
                {
                    try
                    {
                        levelToPlaceSpace = LevelUtils.GetLevelByElevationOrNearest(r.Level().Elevation, false, _document);
                    }
                    catch
                    {

                    }
                }

                if (levelToPlaceSpace != null)
                {
                    XYZ spacePoint = null;
                    UV location = null;

                    LocationPoint locationPoint = r.Location as LocationPoint;

                    XYZ roomLocation = locationPoint.Point;

                    // A room in a linked document has its point passed through the link instance's
                    // transform. For example, a link moved 10 ft in X turns a room at (5,0,0) into
                    // (15,0,0).
                    if (elementInstance == null)
                    {
                        location = new UV(roomLocation.X, roomLocation.Y);
                        spacePoint = new XYZ(roomLocation.X, roomLocation.Y, roomLocation.Z);
                    }
                    else
                    {
                        Transform trans = elementInstance.GetTransform();

                        if (trans != null && trans.Origin != null)
                        {
                            roomLocation = trans.OfPoint(roomLocation);

                            location = new UV(roomLocation.X, roomLocation.Y);
                            spacePoint = new XYZ(roomLocation.X, roomLocation.Y, roomLocation.Z);
                        }
                        else
                        {
                            location = new UV(roomLocation.X, roomLocation.Y);
                            spacePoint = new XYZ(roomLocation.X, roomLocation.Y, roomLocation.Z);
                        }
                    }

                    List<Document> _allDocs = null;

                    try
                    {
                        _allDocs = AlvoNo.ElementUtils.DocumentUtils.GetAllDocuments(this._document);

                        // If any document already has a space half a foot above the point, nothing
                        // is placed and the count is returned unchanged.
                        spacePoint = new XYZ(spacePoint.X, spacePoint.Y, spacePoint.Z + 0.5);

                        // if no docs found, it is always a project document
                        if (_allDocs == null || (_allDocs != null && _allDocs.Count == 0))
                        {
                            _allDocs = new List<Document>();
                            _allDocs.Add(this._document);
                        }

                        foreach (Document doc in _allDocs)
                        {
                            if (doc != null && doc.GetSpaceAtPoint(spacePoint) != null)
                            {
                                return spaceInserted;
                            }
                        }

                    }
                    catch
                    {

                    }

                    Phase roomPhase = Functions.CommonFunctions.GetPhaseForSearchBySpatialElement(r, this._uiApp);

                    Autodesk.Revit.DB.Mechanical.Space space = null;

                    try
                    {
                        // The space is created in the room's phase when one is found. If that
                        // fails, it is created without a phase.
                        if (roomPhase != null)
                        {
                            space = this._document.Create.NewSpace(levelToPlaceSpace, roomPhase, location);
                        }
                        else
                        {
                            space = this._document.Create.NewSpace(levelToPlaceSpace, location);
                        }
                    }
                    catch
                    {
                        space = this._document.Create.NewSpace(levelToPlaceSpace, location);
                    }

                    try
                    {
                        // Upper limit and offsets follow the room, with the upper offset plus base
                        // offset used when no upper limit could be set.
                        if (r.UpperLimit != null)
                        {
                            Level upperLimitLevel = LevelUtils.GetLevelByElevationOrNearest(r.UpperLimit.Elevation, false, _document);

                            if (upperLimitLevel != null)
                                space.UpperLimit = upperLimitLevel;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        double limitOffsetValue = r.LimitOffset;

                        if (space.UpperLimit == null)
                        {
                            Parameter parUpperOffset = ParameterUtilsAc.GetParameter(r, BuiltInParameter.ROOM_UPPER_OFFSET);
                            
                            if(parUpperOffset != null)
                            {
                                limitOffsetValue = parUpperOffset.AsDouble() + r.BaseOffset;
                            }
                        }

                        space.LimitOffset = limitOffsetValue;
                    }
                    catch
                    {

                    }

                    try
                    {
                        space.BaseOffset = r.BaseOffset;
                    }
                    catch
                    {

                    }

                    try
                    {
                        //refreshing data
                        this._document.Regenerate();

                        // deleting spaces without bounding
                        SpatialElementBoundaryOptions sOptions = new SpatialElementBoundaryOptions();
                        IList<IList<Autodesk.Revit.DB.BoundarySegment>> spaceBoundaries = space.GetBoundarySegments(sOptions);

                        if (spaceBoundaries == null || spaceBoundaries.Count < 1)
                        {
                            AlvoNo.ElementUtils.DocumentUtils.DeleteElement(this._document, space);

                            return spaceInserted;
                        }
                    }
                    catch
                    {

                    }

                    // Values come from the DataRow by column name, for visible columns other than
                    // the GUID column and grouping fields.
                    foreach (DataGridViewColumn column in this.dataReader.bidBrowser.dataGridView.Columns)
                    {
                        if (!column.Name.ToLower().Equals(DataReaderGlobalParameters.columnName_Guid.ToLower()) && !this.dataReader.bidBrowser.GroupFields.Contains(column.Name) && column.Visible)
                        {
                            Parameter par = ParameterUtilsAc.GetParameter(space, column.Name);

                            if (par != null)
                            {
                                try
                                {
                                    SetParameterFromDataGridView(par, column.Name, row[column.Name]);
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message + "\n" + column.Name, GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error
                                        );
                                }
                            }
                        }
                    }

                    if (r != null && space != null)
                    {
                        CommonFunctions.AssignRoomNameNumberComments(r, space, _uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
                    }

                    // Counted only after boundary, parameter and room-data steps, so an exception
                    // before here leaves the count unchanged.
                    spaceInserted++;

                    Parameter hvacParameter = null;

                    if (parameterMappingData == null || (parameterMappingData != null && !parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId)))
                    {
                        hvacParameter = ParameterUtilsAc.GetParameter(space, RoomSpaceGlobalParameters.parameterName_HVACId);
                    }
                    else
                    {
                        hvacParameter = this.parameterMappingData.GetParameterMapedDataByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId).GetParameterByMappingData(space);
                    }

                    if (hvacParameter != null && this._spacesWithHVACID != null && hvacParameter.HasValue)
                    {
                        if (!this._spacesWithHVACID.ContainsKey(hvacParameter.AsString()))
                        {
                            List<Space> listWithSpace = new List<Space>();

                            listWithSpace.Add(space);

                            this._spacesWithHVACID.Add(hvacParameter.AsString(), listWithSpace);
                        }
                        else
                        {
                            this._spacesWithHVACID[hvacParameter.AsString()].Add(space);
                        }
                    }

                }
                else
                {
                    // No level found: the user is told which room, and the OK or Cancel answer is
                    // not used.
                    MessageBox.Show(string.Format(GetString("messageLevelForRoomNotFound"), r.Name, r.Id.IntOrLong()), GetComponentName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                string s = ex.Message;
            }

            return spaceInserted;
        }

        /// <summary>
        /// Places a space for the room with values of the selected grid row
        /// </summary>
        /// <param name="spaceInserted"></param>
        /// <param name="row"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        private int PlaceSpaceForRoom(int spaceInserted, DataGridViewRow row, Autodesk.Revit.DB.Architecture.Room r)
        {
            try
            {
                Instance elementInstance;

                Level levelToPlaceSpace;

                // Same level rule as the DataRow overload, but a missing level shows the message
                // and returns immediately.
                CommonFunctions.ExtractLevelForRoomAndDocumentInstance(_documentsInfo, _document, r, out elementInstance, out levelToPlaceSpace);

                if (levelToPlaceSpace != null)
                {
                    try
                    {
                        levelToPlaceSpace = LevelUtils.GetLevelByElevationOrNearest(r.Level().Elevation, false, _document);
                    }
                    catch
                    {

                    }
                }

                if (levelToPlaceSpace == null)
                {
                    MessageBox.Show(string.Format(GetString("messageLevelForRoomNotFound"), r.Name, r.Id.IntOrLong()), GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);

                    return spaceInserted;
                }

                // A room without a point location makes this line throw, and the outer catch
                // returns the unchanged count.
                XYZ roomLocation = (r.Location as LocationPoint).Point;

                if (elementInstance != null)
                {
                    Transform trans = elementInstance.GetTransform();

                    if (trans != null && trans.Origin != null)
                    {
                        roomLocation = trans.OfPoint(roomLocation);
                    }
                }

                UV location = new UV(roomLocation.X, roomLocation.Y);
                XYZ spacePoint = new XYZ(roomLocation.X, roomLocation.Y, roomLocation.Z);

                try
                {
                    List<Document> _allDocs = AlvoNo.ElementUtils.DocumentUtils.GetAllDocuments(this._document);

                    spacePoint = new XYZ(spacePoint.X, spacePoint.Y, spacePoint.Z + 0.5);

                    // if no docs found, it is always a project document
                    if (_allDocs == null || _allDocs.Count == 0)
                    {
                        _allDocs = new List<Document> { this._document };
                    }

                    foreach (Document doc in _allDocs)
                    {
                        if (doc != null && doc.GetSpaceAtPoint(spacePoint) != null)
                        {
                            return spaceInserted;
                        }
                    }
                }
                catch
                {

                }

                // Unlike the DataRow overload, the space is created in the active document without
                // a phase.
                Space space = this._uiApp.ActiveUIDocument.Document.Create.NewSpace(levelToPlaceSpace, location);

                try
                {
                    if (r.UpperLimit != null)
                    {
                        Level upperLimitLevel = LevelUtils.GetLevelByElevationOrNearest(r.UpperLimit.Elevation, false, _document);

                        if (upperLimitLevel != null)
                            space.UpperLimit = upperLimitLevel;
                    }
                }
                catch
                {

                }

                try
                {
                    double limitOffsetValue = r.LimitOffset;

                    if (space.UpperLimit == null)
                    {
                        Parameter parUpperOffset = ParameterUtilsAc.GetParameter(r, BuiltInParameter.ROOM_UPPER_OFFSET);

                        if (parUpperOffset != null)
                        {
                            limitOffsetValue = parUpperOffset.AsDouble() + r.BaseOffset;
                        }
                    }

                    space.LimitOffset = limitOffsetValue;
                }
                catch
                {

                }

                try
                {
                    space.BaseOffset = r.BaseOffset;
                }
                catch
                {

                }

                try
                {
                    this._document.Regenerate();

                    // deleting spaces without bounding
                    IList<IList<Autodesk.Revit.DB.BoundarySegment>> spaceBoundaries = space.GetBoundarySegments(new SpatialElementBoundaryOptions());

                    if (spaceBoundaries == null || spaceBoundaries.Count < 1)
                    {
                        AlvoNo.ElementUtils.DocumentUtils.DeleteElement(this._document, space);

                        return spaceInserted;
                    }
                }
                catch
                {

                }

                // Values are read from the grid row's cells by column name.
                foreach (DataGridViewColumn column in this.dataReader.bidBrowser.dataGridView.Columns)
                {
                    if (!column.Name.ToLower().Equals(DataReaderGlobalParameters.columnName_Guid.ToLower()) && !this.dataReader.bidBrowser.GroupFields.Contains(column.Name) && column.Visible)
                    {
                        Parameter par = ParameterUtilsAc.GetParameter(space, column.Name);

                        if (par != null)
                        {
                            try
                            {
                                SetParameterFromDataGridView(par, column.Name, row.Cells[column.Name].Value);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message + "\n" + column.Name, GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                }

                if (r != null && space != null)
                {
                    CommonFunctions.AssignRoomNameNumberComments(r, space, _uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
                }

                spaceInserted++;

                Parameter hvacParameter = null;

                if (parameterMappingData == null || !parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId))
                {
                    hvacParameter = ParameterUtilsAc.GetParameter(space, RoomSpaceGlobalParameters.parameterName_HVACId);
                }
                else
                {
                    hvacParameter = this.parameterMappingData.GetParameterMapedDataByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId).GetParameterByMappingData(space);
                }

                if (hvacParameter != null && this._spacesWithHVACID != null && hvacParameter.HasValue)
                {
                    string hvacId = hvacParameter.AsString();

                    if (!this._spacesWithHVACID.ContainsKey(hvacId))
                    {
                        this._spacesWithHVACID.Add(hvacId, new List<Space> { space });
                    }
                    else
                    {
                        this._spacesWithHVACID[hvacId].Add(space);
                    }
                }
            }
            catch (Exception ex)
            {
                string s = ex.Message;
            }

            return spaceInserted;
        }

        private bool CheckForLevelInPlacingPoint(Autodesk.Revit.DB.Mechanical.Space placedSpace)
        {
            _foundNewUpperLimit = null;

            // The space's bounding box gives the XY centre for the vertical probes, and half the
            // default height in internal units gives the search depth.
            BoundingBoxXYZ bBox = placedSpace.get_BoundingBox(null);
            if (bBox != null)
            {
                List<Document> _allDocs = AlvoNo.ElementUtils.DocumentUtils.GetAllDocuments(this._document);

                //get the middle point of the space for origin
                XYZ midP = 0.5 * (bBox.Min + bBox.Max);

                double half = (AlvoNo.Revit.UnitUtilities.UnitsToApiConversionExtensionMethods.Document_Length_DUT_ToApi(defaultH, this._document) / 2);

                Level checkLevel = null;

                // Floors below are searched first. The upward search runs only when nothing was
                // found below.
                LookDownForLowerFloors(bBox, _allDocs, midP, half, out checkLevel);

                if (checkLevel == null && this.lowerElement == null)
                {
                    LookUpForLowerFloors(bBox, _allDocs, midP, half, out checkLevel);
                }

                // If no floor was found, roofs touching the box decide the level, and the level
                // with the most roofs wins. For example, two roofs on L3 and one on L4 give L3,
                // and on a tie the first level to reach the top count is kept.
                if (checkLevel == null)
                {
                    foreach (Document doc in _allDocs)
                    {
                        if (doc != null)
                        {
                            BoundingBoxIntersectsFilter boundingBoxIntersectsFilter = new BoundingBoxIntersectsFilter(new Outline(bBox.Min, bBox.Max));

                            List<Element> elementsUnderLocationPoint = new FilteredElementCollector(doc)
                                                             .WherePasses(boundingBoxIntersectsFilter)
                                                             .WhereElementIsNotElementType()
                                                             .WhereElementIsViewIndependent().ToElements().ToList();

                            List<Element> roofMass = new List<Element>();

                            foreach (Element e in elementsUnderLocationPoint)
                            {
                                if (e != null && e.Category != null && e.Category.Id.IntOrLong() == (long)BuiltInCategory.OST_Roofs)
                                {
                                    roofMass.Add(e);
                                }
                            }

                            if (roofMass != null && roofMass.Count > 0)
                            {
                                Dictionary<long, Level> foundLevelsWithRoofs = new Dictionary<long, Level>();

                                Dictionary<long, int> countLevelRoofsFor = new Dictionary<long, int>();

                                for (int i = 0; i < roofMass.Count; i++)
                                {
                                    if (roofMass[i] != null)
                                    {
                                        Level roofLevel = roofMass[i].Level();

                                        if (roofLevel != null && roofLevel.Id != ElementId.InvalidElementId)
                                        {
                                            roofLevel = LevelUtils.GetLevelByElevationOrNearest(roofLevel.Elevation, true, _document);

                                            if (!foundLevelsWithRoofs.ContainsKey(roofLevel.Id.IntOrLong()))
                                            {
                                                foundLevelsWithRoofs.Add(roofLevel.Id.IntOrLong(), roofLevel);
                                                countLevelRoofsFor.Add(roofLevel.Id.IntOrLong(), 1);
                                            }
                                            else
                                            {
                                                countLevelRoofsFor[roofLevel.Id.IntOrLong()] += 1;
                                            }
                                        }
                                    }
                                }

                                int maxLevelCountValue = 0;

                                foreach (var item in countLevelRoofsFor)
                                {
                                    if (item.Value > maxLevelCountValue)
                                    {
                                        maxLevelCountValue = item.Value;

                                        checkLevel = foundLevelsWithRoofs[item.Key];
                                    }
                                }
                            }
                        }
                    }
                }

                // Falls back to the current insertion level when no element supplied one.
                if (checkLevel == null && InsertionLevel != null)
                {
                    checkLevel = InsertionLevel;
                }

                LookForNewUpperLimit(bBox, midP, half, _allDocs, checkLevel);

                if (checkLevel != null && InsertionLevel != null)
                {
                    bool continueWithoutInstFormInvocation = true;

                    // With floors both below and above, and the upper level higher than the check
                    // level, both levels are taken directly and the space is recreated without any
                    // dialog.
                    if (upperElement != null && lowerElement != null && this._foundNewUpperLimit != null && _foundNewUpperLimit.Elevation > checkLevel.Elevation)
                    {
                        UpperLimit = _foundNewUpperLimit;

                        _insertionAndUpperHeight = 0;

                        InsertionLevel = checkLevel;

                        _reinsertSpace = true;

                        return true;
                    }

                    if (continueWithoutInstFormInvocation)
                    {
                        bool provokeConfigForm = false;
                        bool showedInstanceConfigData = false;

                        if (this._foundNewUpperLimit != null)
                        {
                            useUpperLimit = true;

                            UpperLimit = this._foundNewUpperLimit;

                            // Compares the default height with the gap up to the found limit. For
                            // example, a 10 ft default with levels at 0 and 12 gives -2, which
                            // triggers the dialog.
                            _insertionAndUpperHeight = AlvoNo.Revit.UnitUtilities.UnitsToApiConversionExtensionMethods.Document_Length_DUT_ToApi(defaultH, _document) - (_foundNewUpperLimit.Elevation - checkLevel.Elevation);

                            if (Math.Abs(this._insertionAndUpperHeight) > 0.0001)
                            {
                                provokeConfigForm = true;
                            }
                        }


                        // A level change beyond 0.001 or a height mismatch reloads the
                        // configuration values for the new level. CalculateInformationForSpace
                        // also replaces _insertionAndUpperHeight.
                        if (Math.Abs(checkLevel.Elevation - InsertionLevel.Elevation) > 0.001 || Math.Abs(_insertionAndUpperHeight) > 0.0001)
                        {
                            InsertionLevel = checkLevel;

                            CalculateInformationForSpace();

                            if (!showedInstanceConfigData && ((Math.Abs(this._insertionAndUpperHeight) > 0.0001) | provokeConfigForm))
                            {
                                this._insertionAndUpperHeight = 0;

                                UpperLimit = null;

                                if (this._foundNewUpperLimit != null)
                                {
                                    useUpperLimit = true;

                                    UpperLimit = this._foundNewUpperLimit;
                                }

                                // The dialog result decides the outcome: OK recreates the space on
                                // the chosen level, and anything else returns false, so the caller
                                // returns to level settings.
                                if (ConfigurationFormInvoke(true))
                                {
                                    this._reinsertSpace = true;

                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                this._reinsertSpace = true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            return true;
        }

        private void LookUpForLowerFloors(BoundingBoxXYZ bBox, List<Document> _allDocs, XYZ midP, double half, out Level checkLevel)
        {
            BoundingBoxIntersectsFilter boundingBoxIntersectsFilter;

            XYZ outlineMinPoint = null;
            XYZ outlineMaxPoint = null;

            XYZ lineStartPoint = null;
            XYZ lineEndPoint = null;

            if (this._pickedPoint != null)
            {
                // With a picked point, the search box spans from the point up by half the default
                // height, 1 ft around the centre in XY. The probe line runs from 100 ft above down
                // to the point.
                outlineMinPoint = new XYZ(midP.X - 1, midP.Y - 1, this._pickedPoint.Z);
                outlineMaxPoint = new XYZ(midP.X + 1, midP.Y + 1, this._pickedPoint.Z + half);

                lineStartPoint = new XYZ(midP.X, midP.Y, this._pickedPoint.Z + 100);
                lineEndPoint = new XYZ(midP.X, midP.Y, this._pickedPoint.Z);
            }
            else
            {
                outlineMinPoint = new XYZ(midP.X - 1, midP.Y - 1, bBox.Min.Z);
                outlineMaxPoint = new XYZ(midP.X + 1, midP.Y + 1, bBox.Max.Z + half);

                lineStartPoint = new XYZ(midP.X, midP.Y, this._pickedPoint.Z + 100);
                lineEndPoint = new XYZ(midP.X, midP.Y, this._pickedPoint.Z);
            }

            Line line = LineUtils.NewLineBound(lineStartPoint, lineEndPoint);
            boundingBoxIntersectsFilter = new BoundingBoxIntersectsFilter(new Outline(outlineMinPoint, outlineMaxPoint));

            checkLevel = null;

            List<Element> structLevelWithFloors = new List<Element>();

            foreach (Document doc in _allDocs)
            {
                if (doc != null)
                {
                    FilteredElementCollector filteredElementCollectorForFloors = new FilteredElementCollector(doc)
                                                          .WherePasses(boundingBoxIntersectsFilter)
                                                          .WhereElementIsNotElementType()
                                                          .WhereElementIsViewIndependent();

                    List<Element> elementsUnderLocationPoint = filteredElementCollectorForFloors.ToElements().ToList();

                    foreach (Element e in elementsUnderLocationPoint)
                    {
                        if (e != null)
                        {
                            // Candidates are floors, roofs, ceilings and floors, and structural
                            // foundations that have a level.
                            if (e is Autodesk.Revit.DB.Floor || e is RoofBase || e is Autodesk.Revit.DB.CeilingAndFloor || (e.Category != null && e.Category.Id != null && e.Category.Id.IntOrLong() == (long)BuiltInCategory.OST_StructuralFoundation))
                            {
                                if (e.Level() != null)
                                {
                                    bool intersectionFound = false;

                                    List<DocumentInfo> linkedDocs = DocumentInfo.GetLinkedDocumentEPP(this._allDocumentInformationData, e);

                                    // if any linked document is found, search for legacy API would produce incorrect results
                                    if (linkedDocs != null && linkedDocs.Count > 0)
                                    {
                                        foreach (DocumentInfo docInfo in linkedDocs)
                                        {
                                            if (docInfo != null && docInfo.LinkDocInst != null)
                                            {
                                                try
                                                {
                                                    XYZ startPointTransform = docInfo.LinkDocInst.GetTransform().OfPoint(lineStartPoint);
                                                    XYZ endPointTransform = docInfo.LinkDocInst.GetTransform().OfPoint(lineEndPoint);

                                                    List<XYZ> solutionPointsForLine = IntersectionUtils.FindIntersectionsMethod(LineUtils.NewLineBound(startPointTransform, endPointTransform), e);

                                                    if (solutionPointsForLine != null && solutionPointsForLine.Count > 0)
                                                    {
                                                        intersectionFound = true;
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            List<XYZ> solutionPointsForLine = IntersectionUtils.FindIntersectionsMethod(line, e);

                                            if (solutionPointsForLine != null && solutionPointsForLine.Count > 0)
                                            {
                                                intersectionFound = true;
                                            }
                                        }
                                        catch
                                        {

                                        }

                                    }

                                    if (intersectionFound)
                                    {
                                        structLevelWithFloors.Add(e);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (structLevelWithFloors != null && structLevelWithFloors.Count > 0)
            {
                // Keeps the level with the smallest reference-minus-floor elevation, but a level
                // within 0.0001 of the reference always replaces the current pick. For example,
                // with reference 0 and candidates at 4 then 0, -4 is taken first and 0 replaces
                // it.
                double difference = double.MaxValue;

                foreach (Element e in structLevelWithFloors)
                {
                    if (e != null)
                    {
                        Level levelForFloor = LevelUtils.GetLevel(e);

                        if (levelForFloor != null)
                        {
                            levelForFloor = LevelUtils.GetLevelByElevationOrNearest(levelForFloor.Elevation, true, _document);

                            if (levelForFloor != null)
                            {
                                double diffVal = 0d;

                                if (this._currentLevel != null)
                                {
                                    diffVal = this._currentLevel.Elevation - levelForFloor.Elevation;
                                }
                                else
                                {
                                    diffVal = this.InsertionLevel.Elevation - levelForFloor.Elevation;
                                }

                                if (diffVal < difference || (diffVal > -0.0001 && diffVal < 0.0001))
                                {
                                    difference = diffVal;

                                    checkLevel = levelForFloor;

                                    this.lowerElement = e;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void LookDownForLowerFloors(BoundingBoxXYZ bBox, List<Document> _allDocs, XYZ midP, double half, out Level checkLevel)
        {
            BoundingBoxIntersectsFilter boundingBoxIntersectsFilter;

            XYZ outlineMinPoint = null;
            XYZ outlineMaxPoint = null;

            XYZ lineStartPoint = null;
            XYZ lineEndPoint = null;

            if (this._pickedPoint != null)
            {
                // With a picked point, the search box spans from half the default height below up
                // to the point. The probe line runs from 100 ft below up to the point.
                outlineMinPoint = new XYZ(midP.X - 1, midP.Y - 1, this._pickedPoint.Z - half);
                outlineMaxPoint = new XYZ(midP.X + 1, midP.Y + 1, this._pickedPoint.Z);

                lineStartPoint = new XYZ(midP.X, midP.Y, this._pickedPoint.Z - 100);
                lineEndPoint = new XYZ(midP.X, midP.Y, this._pickedPoint.Z);
            }
            else
            {
                outlineMinPoint = new XYZ(midP.X - 1, midP.Y - 1, bBox.Min.Z - half);
                outlineMaxPoint = new XYZ(midP.X + 1, midP.Y + 1, bBox.Max.Z);

                lineStartPoint = new XYZ(midP.X, midP.Y, this._pickedPoint.Z - 100);
                lineEndPoint = new XYZ(midP.X, midP.Y, this._pickedPoint.Z);
            }

            Line line = LineUtils.NewLineBound(lineStartPoint, lineEndPoint);
            boundingBoxIntersectsFilter = new BoundingBoxIntersectsFilter(new Outline(outlineMinPoint, outlineMaxPoint));

            checkLevel = null;

            List<Element> structLevelWithFloors = new List<Element>();

            foreach (Document doc in _allDocs)
            {
                if (doc != null)
                {
                    FilteredElementCollector filteredElementCollectorForFloors = new FilteredElementCollector(doc)
                                                          .WherePasses(boundingBoxIntersectsFilter)
                                                          .WhereElementIsNotElementType()
                                                          .WhereElementIsViewIndependent();

                    List<Element> elementsUnderLocationPoint = filteredElementCollectorForFloors.ToElements().ToList();

                    foreach (Element e in elementsUnderLocationPoint)
                    {
                        if (e != null)
                        {
                            // Same candidate categories as the upward search, each required to
                            // have a level.
                            if (e is Autodesk.Revit.DB.Floor || e is RoofBase || e is Autodesk.Revit.DB.CeilingAndFloor || (e.Category != null && e.Category.Id != null && e.Category.Id.IntOrLong() == (long)BuiltInCategory.OST_StructuralFoundation))
                            {
                                if (e.Level() != null)
                                {
                                    bool intersectionFound = false;

                                    List<DocumentInfo> linkedDocs = DocumentInfo.GetLinkedDocumentEPP(this._allDocumentInformationData, e);

                                    // if any linked document is found, search for legacy API would produce incorrect results
                                    if (linkedDocs != null && linkedDocs.Count > 0)
                                    {
                                        foreach (DocumentInfo docInfo in linkedDocs)
                                        {
                                            if (docInfo != null && docInfo.LinkDocInst != null)
                                            {
                                                try
                                                {
                                                    XYZ startPointTransform = docInfo.LinkDocInst.GetTransform().OfPoint(lineStartPoint);
                                                    XYZ endPointTransform = docInfo.LinkDocInst.GetTransform().OfPoint(lineEndPoint);

                                                    List<XYZ> solutionPointsForLine = IntersectionUtils.FindIntersectionsMethod(LineUtils.NewLineBound(startPointTransform, endPointTransform), e);

                                                    if (solutionPointsForLine != null && solutionPointsForLine.Count > 0)
                                                    {
                                                        intersectionFound = true;
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            List<XYZ> solutionPointsForLine = IntersectionUtils.FindIntersectionsMethod(line, e);

                                            if (solutionPointsForLine != null && solutionPointsForLine.Count > 0)
                                            {
                                                intersectionFound = true;
                                            }
                                        }
                                        catch
                                        {

                                        }
                                        
                                    }

                                    if (intersectionFound)
                                    {
                                        structLevelWithFloors.Add(e);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (structLevelWithFloors != null && structLevelWithFloors.Count > 0)
            {
                // The smallest reference-minus-floor difference wins, so the nearest floor below
                // is chosen. For example, with reference 10 and floors at 0 and 8, the floor at 8
                // wins, and its element becomes lowerElement.
                double difference = double.MaxValue;

                foreach (Element e in structLevelWithFloors)
                {
                    if (e != null)
                    {
                        Level levelForFloor = LevelUtils.GetLevel(e);

                        if (levelForFloor != null)
                        {
                            levelForFloor = LevelUtils.GetLevelByElevationOrNearest(levelForFloor.Elevation, true, _document);

                            if (levelForFloor != null)
                            {
                                double diffVal = 0d;

                                if (this._currentLevel != null)
                                {
                                    diffVal = this._currentLevel.Elevation - levelForFloor.Elevation;
                                }
                                else
                                {
                                    diffVal = this.InsertionLevel.Elevation - levelForFloor.Elevation;
                                }

                                if (diffVal < difference || (diffVal > -0.0001 && diffVal < 0.0001))
                                {
                                    difference = diffVal;

                                    checkLevel = levelForFloor;

                                    this.lowerElement = e;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void LookForNewUpperLimit(BoundingBoxXYZ bBox, XYZ midP, double half, List<Document> _allDocs, Level insertionCheckLevel)
        {
            XYZ outlineMinPoint;
            XYZ outlineMaxPoint;

            // Clamped to at least 5 internal feet.
            if (half < 5.0d)
            {
                half = 5.0d;
            }

            XYZ lineStartPoint = null;
            XYZ lineEndPoint = null;

            if (this._pickedPoint != null)
            {
                // The box and probe line run 100 ft upward from the picked point, 1 ft around the
                // centre in XY.
                outlineMinPoint = new XYZ(midP.X - 1, midP.Y - 1, this._pickedPoint.Z);
                outlineMaxPoint = new XYZ(midP.X + 1, midP.Y + 1, this._pickedPoint.Z + 100.0d);

                lineStartPoint = new XYZ(midP.X, midP.Y, this._pickedPoint.Z);
                lineEndPoint = new XYZ(midP.X, midP.Y, this._pickedPoint.Z + 100.0d);
            }
            else
            {
                outlineMinPoint = new XYZ(midP.X - 1, midP.Y - 1, bBox.Min.Z);
                outlineMaxPoint = new XYZ(midP.X + 1, midP.Y + 1, bBox.Min.Z + 100.0d);

                lineStartPoint = new XYZ(midP.X, midP.Y, bBox.Min.Z);
                lineEndPoint = new XYZ(midP.X, midP.Y, bBox.Min.Z + 100.0d);
            }

            Line line = LineUtils.NewLineBound(lineStartPoint, lineEndPoint);
            BoundingBoxIntersectsFilter boundingBoxIntersectsFilter = new BoundingBoxIntersectsFilter(new Outline(outlineMinPoint, outlineMaxPoint));

            Level checkLevel = null;

            List<Element> structLevelWithFloors = new List<Element>();

            foreach (Document doc in _allDocs)
            {
                if (doc != null)
                {
                    FilteredElementCollector filteredElementCollectorForFloors = new FilteredElementCollector(doc)
                                                          .WherePasses(boundingBoxIntersectsFilter)
                                                          .WhereElementIsNotElementType()
                                                          .WhereElementIsViewIndependent();

                    List<Element> elementsUnderLocationPoint = filteredElementCollectorForFloors.ToElements().ToList();

                    foreach (Element e in elementsUnderLocationPoint)
                    {
                        if (e != null)
                        {
                            if (e is Autodesk.Revit.DB.Floor || e is RoofBase || e is Autodesk.Revit.DB.CeilingAndFloor || (e.Category != null && e.Category.Id != null && e.Category.Id.IntOrLong() == (long)BuiltInCategory.OST_StructuralFoundation))
                            {
                                if (e.Level() != null)
                                {
                                    bool intersectionFound = false;

                                    List<DocumentInfo> linkedDocs = DocumentInfo.GetLinkedDocumentEPP(this._allDocumentInformationData, e);

                                    // if any linked document is found, search for legacy API would produce incorrect results
                                    if (linkedDocs != null && linkedDocs.Count > 0)
                                    {
                                        foreach (DocumentInfo docInfo in linkedDocs)
                                        {
                                            if (docInfo != null && docInfo.LinkDocInst != null)
                                            {
                                                try
                                                {
                                                    XYZ startPointTransform = docInfo.LinkDocInst.GetTransform().OfPoint(lineStartPoint);
                                                    XYZ endPointTransform = docInfo.LinkDocInst.GetTransform().OfPoint(lineEndPoint);

                                                    List<XYZ> solutionPointsForLine = IntersectionUtils.FindIntersectionsMethod(LineUtils.NewLineBound(startPointTransform, endPointTransform), e);

                                                    if (solutionPointsForLine != null && solutionPointsForLine.Count > 0)
                                                    {
                                                        intersectionFound = true;
                                                    }
                                                }
                                                catch
                                                {

                                                }

                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            List<XYZ> solutionPointsForLine = IntersectionUtils.FindIntersectionsMethod(line, e);

                                            if (solutionPointsForLine != null && solutionPointsForLine.Count > 0)
                                            {
                                                intersectionFound = true;
                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }

                                    if (intersectionFound)
                                    {
                                        structLevelWithFloors.Add(e);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (structLevelWithFloors != null && structLevelWithFloors.Count > 0)
            {
                double difference = double.MaxValue;

                foreach (Element e in structLevelWithFloors)
                {
                    if (e != null)
                    {
                        // The element already used as the lower floor is excluded, and only levels
                        // strictly above the check level count.
                        if ((this.lowerElement == null || (this.lowerElement != null && e.Id.IntOrLong() != this.lowerElement.Id.IntOrLong())))
                        {
                            Level levelForFloor = LevelUtils.GetLevel(e);

                            if (Math.Abs(levelForFloor.Elevation - insertionCheckLevel.Elevation) > 0d)
                            {
                                if (levelForFloor.Elevation - insertionCheckLevel.Elevation > 0)
                                {
                                    if (levelForFloor != null)
                                    {
                                        levelForFloor = LevelUtils.GetLevelByElevationOrNearest(levelForFloor.Elevation, true, _document);

                                        if (levelForFloor != null)
                                        {
                                            double diffVal = 0d;

                                            if (this._currentLevel != null)
                                            {
                                                diffVal = levelForFloor.Elevation - this._currentLevel.Elevation;
                                            }
                                            else
                                            {
                                                diffVal = levelForFloor.Elevation - this.InsertionLevel.Elevation;
                                            }

                                            // The smallest floor-minus-reference difference wins,
                                            // so the nearest level above is chosen. For example,
                                            // with reference 0 and floors at 10 and 20, the floor
                                            // at 10 wins.
                                            if (diffVal < difference || (diffVal > -0.0001 && diffVal < 0.0001))
                                            {
                                                difference = diffVal;

                                                checkLevel = levelForFloor;

                                                this.upperElement = e;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The field is written only when a level was found, and it was cleared before the
            // search started.
            if (checkLevel != null)
                this._foundNewUpperLimit = checkLevel;
        }

        private void CalculateInformationForSpace()
        {
            // The configuration form is used without being shown: it loads levels, computes
            // insertion values for InsertionLevel, and those values are copied back.
            ConfigurationPlaceRoomSpaceForm frm = new ConfigurationPlaceRoomSpaceForm(this._uiApp, _configurationFormName, _configurationFile);

            if (InsertionLevel != null)
                frm.InsertionLevel = InsertionLevel;
            else
                frm.InsertionLevel = this._uiApp.ActiveUIDocument.ActiveView.GenLevel;

            frm.InitializeLevelsAndTable();

            frm.AssignRoomSpaceInsertionParameters();

            InsertionLevel = frm.InsertionLevel;
            UpperLimit = frm.UpperLimit;
            LimitOffset = frm.LimitOffset;
            BaseOffset = frm.BaseOffset;

            defaultH = frm._defaultH;

            _insertionAndUpperHeight = frm.insertionAndUpperHeight;
        }

        private bool ConfigurationFormInvoke(bool disableLevelSelection)
        {
            ConfigurationPlaceRoomSpaceForm frm;

            while (true)
            {
                // Same loop as the parameterless overload, with extra constructor arguments for
                // the form. It returns true on OK and false when the dialog is cancelled.
                frm = new ConfigurationPlaceRoomSpaceForm(this._uiApp, _configurationFormName, _configurationFile, false, true);

                if (InsertionLevel != null)
                    frm.InsertionLevel = InsertionLevel;
                else
                    frm.InsertionLevel = this._uiApp.ActiveUIDocument.ActiveView.GenLevel;

                if (UpperLimit != null)
                {
                    frm.UpperLimit = UpperLimit;
                }

                if (this.useUpperLimit)
                {
                    frm.useUpperLimit = true;
                }

                frm.BaseOffset = BaseOffset;

                frm.LimitOffset = LimitOffset;

                var res = frm.ShowDialog();

                if (res == DialogResult.OK)
                {
                    InsertionLevel = frm.InsertionLevel;
                    UpperLimit = frm.UpperLimit;
                    LimitOffset = frm.LimitOffset;
                    BaseOffset = frm.BaseOffset;

                    defaultH = frm._defaultH;

                    ViewUtils.SetFullVisibilityForRoomsAndSpacesCategory(this._uiApp);

                    GoToLevelView = frm.GoToLevelView;

                    frm.Close();

                    this.useUpperLimit = false;

                    return true;
                }

                if (res != DialogResult.Yes)
                {
                    break;
                }

                this.useUpperLimit = false;

                Document doc = this._uiApp.ActiveUIDocument.Document;
                UIDocument uiDoc = new UIDocument(doc);

                try
                {
                    while (true)
                    {
                        Reference r = null;
                        // Picking repeats until an element with a level is chosen. Cancelling
                        // throws, which the catch absorbs before the dialog reopens.
                        r = uiDoc.Selection.PickObject(ObjectType.Element);

                        var levelFromElement = LevelUtils.GetLevel(doc.GetElement(r));

                        if (levelFromElement != null)
                        {
                            frm.InsertionLevel = levelFromElement;

                            InsertionLevel = levelFromElement;
                            break;
                        }
                        else
                        {
                            MessageBox.Show(GetString("messageNoLevel"), GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }

                    frm.Close();
                }
                catch
                {
                    frm.Close();
                }
            }

            this.useUpperLimit = false;

            // Cancelling marks the insertion as cancelled and clears the upper-limit request
            // before returning false.
            _cancelInsert = true;

            frm.Close();

            this.useUpperLimit = false;

            return false;
        }
    }
}
