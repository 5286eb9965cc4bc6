/*
 * Lets the user pick one row from a grid of room data read from a file, make sure its columns
 * exist as shared room parameters, and close with an exit code so the caller can place a room and
 * then copy that row onto it. The constructors chain from the plain one up to the seven-argument
 * one, and grid events are wired only from the FormName constructor onward. When the grid gets
 * data, SetColors works out which columns are not yet room parameters and queues their definitions
 * in forCreationParamDefs. The Insert button runs InitializePlaceRoom, which creates those
 * parameters, stores SelectedRow and closes the form. The caller must then call
 * SetValuesFromDataGridViewForRoom, which writes the row's values and adds the new room to the
 * HVAC-id cache used to highlight rows. Window position and size live in static fields, so the
 * next instance opens where the last one closed.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.Global;
using AlvoNo.Revit.Extentions.Common.Controls;
using AlvoNo.Revit.Extentions.Common.Controls.DataReader;
using AlvoNo.Revit.Extentions.Common.Controls.DataReader.DataReaderForRooms;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.Utilities.AppDomainUtils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AlvoNo.Revit.RAS.GlobalParameters;

namespace AlvoNo.Revit.RAS.Forms
{
    public partial class
        InsertRoomsDataReaderForm : System.Windows.Forms.Form, AlvoNo.Revit.Extentions.Utilities.IF1Help
    {
        /// <summary>
        /// Row chosen by InitializePlaceRoom and later read by SetValuesFromDataGridViewForRoom. It
        /// is reset to null at the start of every Insert attempt.
        /// </summary>
        public DataGridViewRow SelectedRow;

        /// <summary>
        /// Column-to-parameter mapping read from the first opened file. When it is null, column
        /// names are used directly as room parameter names; otherwise columns are resolved through
        /// it.
        /// </summary>
        public
            ParametersMappingData
                parameterMappingData
        ;
        UIApplication _uiApp;
        private Document _document;

        /// <summary>
        /// Filled on Load: linked documents first, then the host document, appended last.
        /// </summary>
        private List<DocumentInfo> _allDocumentInformationData;

        /// <summary>
        /// Phases of the active document; SetColors uses the first one for its temporary room.
        /// </summary>
        private PhaseArray _phaseArray;
        public bool InsertOnlyYellowFieldsToConfigure { get; set; }

        /// <summary>
        /// Per-column type and unit info keyed by column name. It is copied from the data reader
        /// whenever the grid gets columns, and gives both the parameter type for new definitions
        /// and the units for double conversion.
        /// </summary>
        public Dictionary<string, DataReaderParameterInfo> _dataReaderParameterInfo;

        /// <summary>
        /// Shared parameter definitions for candidate columns that the temporary room did not
        /// already have. Rebuilt on every SetColors run.
        /// </summary>
        Dictionary<string, AlvoNo.Revit.Extentions.Utilities.SharedParameters.Definition> paramDefs;
        /// <summary>
        /// Subset of paramDefs that the check reported as not created and whose column is visible
        /// and not a grouping field. These are created when Insert is pressed.
        /// </summary>
        Dictionary<string, AlvoNo.Revit.Extentions.Utilities.SharedParameters.Definition> forCreationParamDefs;
        private string _formName;

        /// <summary>
        /// Key should be value of the HVAC_Id
        /// </summary>
        private Dictionary<string, List<Autodesk.Revit.DB.Architecture.Room>> _roomsWithHVACID = null;
        private string _configurationFormName;
        private string _configurationFile;
        public string SharedParametersGroupName { get; set; }
        /// <summary>
        /// First opened file path; it drives the window title.
        /// </summary>
        private string _fileName = string.Empty;
        private string _initialDirectory = string.Empty;
        private string _initialFile = string.Empty;
        public Autodesk.Revit.DB.Level insertionLevel = null;

        /// <summary>
        /// After insertion form is close, should go to the level view and and zoom insert elements
        /// </summary>
        /// <remarks>If insert type is elements at level</remarks>
        public bool GoToLevelView = false;

        /// <summary>
        /// Reset to none on Load and by OK; set to placeOneElement only after a successful Insert.
        /// </summary>
        public AlvoNo.Global.FormExitCodes ExitCode = Global.FormExitCodes.none;

        /// <summary>
        /// Built in code rather than in the designer and inserted into the grid's context menu by
        /// the constructor.
        /// </summary>
        protected ToolStripMenuItem menuItemDuplicateWithoutHvacId;

        /// <summary>
        /// These are static, so they are shared by every instance for the life of the process.
        /// FormClosing saves them and SetPosition restores them.
        /// </summary>
        private static int locationX;
        private static int locationY;
        private static int height;
        private static int width;

        /// <summary>
        /// True by default. While it is true, both Load handlers dispose the reader's draw-table,
        /// export, generic and grouping buttons.
        /// </summary>
        public bool DisableButtons = true;

        #region Constructors

        /// <summary>
        /// Should be used for module RAS Manager - should call from the basic constructor when everything is set
        /// </summary>
        public InsertRoomsDataReaderForm()
        {
            // Must run first, because every line below touches controls it creates.
            this.InitializeComponent();

            // InitializeComponent has already hooked DataReaderForm_Load. This second Load handler
            // is added later, so it runs after that one.
            this.HelpRequested += this.OpenHelp;
            this.Load += this.InsertRoomsDataReaderForm_Load;

            this.dataReader.OnOpenOpenTemplateLibrary = true;
            this.dataReader.bidBrowser.hideCopyRow = false;
            // Each insert in the browser is followed by SetUiData; any error it raises is ignored.
            this.dataReader.bidBrowser.AfterInsert += this.bidBrowser_AfterInsert;

            // A new source file triggers a reload of parameterMappingData.
            this.dataReader.FileSourceChanged += this.dataReader_FileSourceChanged;

            this.menuItemDuplicateWithoutHvacId = new System.Windows.Forms.ToolStripMenuItem();

            this.menuItemDuplicateWithoutHvacId.Name = "menuItemDuplicateWithoutHvacId";
            this.menuItemDuplicateWithoutHvacId.Size = new System.Drawing.Size(203, 22);
            this.menuItemDuplicateWithoutHvacId.Text = Ac.Mui.Localization.GetString("menuItemDuplicateWithoutHvacId");
            this.menuItemDuplicateWithoutHvacId.Click += new System.EventHandler(this.menuItemDuplicateWithoutHvacId_Click);

            // Index 2 places the item third in the grid's context menu.
            this.dataReader.bidBrowser.GridContextMenu.Items.Insert(
                2,
                this.menuItemDuplicateWithoutHvacId);

            // Localized texts replace the designer's fixed "Cancel" and "OK".
            this.buttonCancel.Text = Ac.Mui.Localization.GetString("buttonCancel");
            this.buttonOk.Text = Ac.Mui.Localization.GetString("buttonOk");

        }

        /// <summary>
        /// CLear Old 
        /// </summary>
        private void dataReader_FileSourceChanged(object sender, EventArgs e)
        {
            // Only the first open file is read. If the list is empty, the index throws, the empty
            // catch absorbs it and the mapping stays unchanged. If the path is blank or missing,
            // the mapping is also left as it was. Once the path passes, the mapping is nulled
            // first, so a read that throws leaves it null rather than stale.
            try
            {
                //try to get all parameters from the new reader

                if (
                        !string.IsNullOrWhiteSpace(dataReader._openFiles[0])
                        &&
                        System.IO.File.Exists(dataReader._openFiles[0])
                  )
                {
                    parameterMappingData = null;
                    RAS.GlobalParameters.GlobalParameters.ReadFileForParameterMapingData(dataReader._openFiles[0],
                        ref parameterMappingData);
                }
            }
            catch
            {

            }
        }

        private void menuItemDuplicateWithoutHvacId_Click(object sender, EventArgs e)
        {
            // Needs _document, so it works only after a constructor that takes a UIApplication has
            // run.
            AlvoNo.Revit.RAS.Forms.CommonFunctions.DuplicateWithoutHvacId(dataReader, _document.DisplayUnitSystem);
        }

        private void bidBrowser_AfterInsert(object sender, EventArgs e)
        {
            try
            {
                dataReader.bidBrowser.SetUiData();
            }
            catch
            {

            }
        }

        private void InsertRoomsDataReaderForm_Load(object sender, EventArgs e)
        {
            // Each showing starts with no exit code, so a value left over from an earlier run is
            // not reported again.
            this.ExitCode = Global.FormExitCodes.none;

            if (this.DisableButtons)
            {
                DisableButtonsForForm();
            }

            try
            {
                // If collecting linked documents throws, the list stays null and is replaced by an
                // empty one below.
                List<Element> linkedDocumentInstances = DocumentUtils.GetLinkedDocumentsInstances(this._document);
                this._allDocumentInformationData = DocumentInfo.GetLinkedDocumentsInformation(this._document,
                    DocumentUtils.GetLinkedDocumentsFromLinkElements(linkedDocumentInstances, this._document));
            }
            catch
            {
            }

            if (this._allDocumentInformationData == null)
            {
                this._allDocumentInformationData = new List<DocumentInfo>();
            }

            // The host document is always added, and it goes last, with null as its second
            // argument.
            this._allDocumentInformationData.Add((new DocumentInfo(this._document, null)));
        }

        /// <summary>
        /// Constructor for Dock VIew. 
        /// 
        /// 
        /// </summary>
        /// <param name="uiApp"></param>
        public InsertRoomsDataReaderForm(UIApplication uiApp) : this()
        {
            // The library directory is the installed library location combined with a library name
            // chosen from the document's display unit system.
            this._uiApp = uiApp;

            string libraryName =
                LibraryUtilities.GetLibraryName(uiApp.ActiveUIDocument.Document.DisplayUnitSystem);
            this.dataReader.LibraryDirectory =
                System.IO.Path.Combine((LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent
                    .InstalledComponent?.LibraryLocation)), libraryName);

            this._document = uiApp.ActiveUIDocument.Document;
            dataReader.UiApp = uiApp;
            dataReader.MustContainWord = RoomSpaceGlobalParameters.wordRooms;
            this._phaseArray = uiApp.ActiveUIDocument.Document.Phases;

            // Localization runs after the controls are configured, so it sets their final texts.
            Ac.Mui.Localization.SetControlsText(this);
            Ac.Mui.Localization.SetControlText(dataReader.bidBrowser);
            
            
            

        }

        /// <summary>
        /// Only this constructor, and those chained on it, hook the grid events. Through the other
        /// constructors, columns are never colored and no parameter definitions are prepared.
        /// </summary>
        public InsertRoomsDataReaderForm(UIApplication uiApp, string FormName) : this(uiApp)
        {
            this.Text = FormName;
            this._formName = FormName;

            this.dataReader.bidBrowser.DataGridView.DataSourceChanged += bidBrowser_DataSourceChanged;
            this.dataReader.bidBrowser.DataGridView.Sorted += DataGridView_Sorted;
            this.dataReader.bidBrowser.DataGridView.DataBindingComplete += this.DataGridView_DataBindingComplete;
        }


        public InsertRoomsDataReaderForm(UIApplication uiApp, string FormName, string initialDirectory,
            string initialFile) : this(uiApp, FormName)
        {
            // The values are kept locally and also forwarded to the reader, which uses them as its
            // starting folder and file.
            this._initialDirectory = initialDirectory;
            this._initialFile = initialFile;
            this.dataReader.InitialDirectoryPath = initialDirectory;
            this.dataReader.InitialFilePath = initialFile;
        }

        public InsertRoomsDataReaderForm(UIApplication uiApp, string FormName, string initialDirectory,
            string initialFile,
            string configurationFormName, string configurationFile) : this(uiApp, FormName, initialDirectory,
            initialFile)
        {
            this._configurationFormName = configurationFormName;
            this._configurationFile = configurationFile;
        }

        public InsertRoomsDataReaderForm(UIApplication uiApp, string FormName, string initialDirectory,
            string initialFile,
            string configurationFormName, string configurationFile, bool InsertOnlyYellowFieldsToConfigure) : this(
            uiApp, FormName, initialDirectory, initialFile, configurationFormName, configurationFile)
        {
            this.InsertOnlyYellowFieldsToConfigure = InsertOnlyYellowFieldsToConfigure;
            // The flag is stored on the form and also forwarded to the reader.
            this.dataReader.InsertOnlyYellowFieldsToConfigure = InsertOnlyYellowFieldsToConfigure;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Fill Headers Labels
        /// </summary>
        private void DataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Cell colors are reapplied after every binding and every sort, so rows that match
            // existing rooms stay highlighted.
            ColorInsertedRooms();
        }

        private void DataGridView_Sorted(object sender, EventArgs e)
        {
            ColorInsertedRooms();
        }

        #endregion

        private void bidBrowser_DataSourceChanged(object sender, EventArgs e)
        {
            // Column analysis runs only once the grid actually has columns.
            if (this.dataReader.bidBrowser.dataGridView.Columns.Count > 0)
            {
                _dataReaderParameterInfo = dataReader.DataReaderParameterInfo;

                SetColors();
            }
        }

        #region Private Methods

        /// <summary>
        /// Refreshes the title and header colors, then finds which data columns are not yet room
        /// parameters. It does this by creating a throwaway room inside a sub-transaction, reading
        /// its parameter names and rolling back. The remaining columns become shared parameter
        /// definitions. Those that SharedParameters reports as not created are painted dark gray
        /// and queued in forCreationParamDefs for Insert.
        /// </summary>
        private void SetColors()
        {
            // set file name

            if (dataReader != null && dataReader._openFiles != null && dataReader._openFiles.Count > 0)
            {
                // Only the first file is recorded; SetFormNameWithOpendFileName handles the case
                // of several files.
                _fileName = dataReader._openFiles[0];
            }

            SetFormNameWithOpendFileName();

            // set column color inc. parameters for creation
            foreach (DataGridViewColumn dr in dataReader.bidBrowser.DataGridView.Columns)
            {
                // Header colors are reset first, so dark gray left by an earlier run disappears
                // once a parameter exists.
                dr.HeaderCell.Style.BackColor = System.Windows.Forms.Control.DefaultBackColor;
                
                // Substring match: any non-grouping column whose name contains header_ID becomes
                // pink and read-only.
                if (dr.Name.Contains(DataReaderGlobalParameters.header_ID) &&
                    !dataReader.bidBrowser.GroupFields.Contains(dr.Name))
                {
                    dataReader.bidBrowser.DataGridView.Columns[dr.Name].DefaultCellStyle.BackColor = System.Drawing
                        .Color.LightPink;
                    dataReader.bidBrowser.DataGridView.Columns[dr.Name].ReadOnly = true;
                }
            }

            // Without type info no definitions can be built, so the whole parameter step is
            // skipped.
            if (_dataReaderParameterInfo != null && _dataReaderParameterInfo.Count > 0)
            {
                List<string> dataTableColumnNames = new List<string>();

                // Candidate columns are picked by this rule. With no mapping, every column is a
                // candidate. With a mapping, only mapped columns whose builtInParameter is INVALID
                // count, and unmapped columns are left out.
                foreach (DataColumn dc in dataReader.bidBrowser.DataTable.Columns)
                {
                    if (parameterMappingData != null &&
                        parameterMappingData.ContainsByColumnName(dc.ColumnName) &&
                        (int) parameterMappingData.GetParameterMapedDataByColumnName(dc.ColumnName).builtInParameter ==
                        (int) BuiltInParameter.INVALID)
                    {
                        dataTableColumnNames.Add(dc.ColumnName);
                    }
                    else if (parameterMappingData == null)
                    {
                        dataTableColumnNames.Add(dc.ColumnName);
                    }
                }

                List<string> alreadyExistingParameters = new List<string>();
                // Revit only lets a SubTransaction start inside an already open Transaction. If
                // Start or any later step throws, the catch below rolls back when needed, and
                // alreadyExistingParameters keeps whatever it held.
                SubTransaction subTrans = new SubTransaction(_uiApp.ActiveUIDocument.Document);
                subTrans.Start();

                try
                {
                    // An empty phase array throws here and ends up in the catch.
                    Phase phase = _phaseArray[0];


                    // The room exists only to list the parameters that rooms carry. The rollback
                    // removes it again, so the document is left unchanged.
                    Room anotherRoom = _uiApp.ActiveUIDocument.Document.Create.NewRoom(phase);
                    anotherRoom.Name = Guid.NewGuid().ToString();

                    foreach (Parameter par in ParameterUtilsAc.ParametersSet(anotherRoom))
                    {
                        if (par != null)
                        {
                            if (dataTableColumnNames.Contains(par.Definition.Name))
                            {
                                alreadyExistingParameters.Add(par.Definition.Name);
                            }
                        }
                    }

                    subTrans.RollBack();
                }
                catch
                {
                    // Rolls back only when the sub-transaction is still open, so a failure never
                    // leaves the temporary room in the document.
                    if (subTrans.GetStatus() == TransactionStatus.Started)
                    {
                        subTrans.RollBack();
                    }
                }

                var revitCategories = _document.Settings.Categories;

                 paramDefs = new Dictionary<string, AlvoNo.Revit.Extentions.Utilities.SharedParameters.Definition>();

                CategorySet categories = new CategorySet();
                // The definitions target only the Rooms category.
                categories.Insert(revitCategories[BuiltInCategory.OST_Rooms]);

                foreach (string parName in dataTableColumnNames)
                {
                    // A definition is built only for a column that has type info, is not already a
                    // room parameter and has a non-null parameter type.
                    if (_dataReaderParameterInfo.ContainsKey(parName) &&
                        !alreadyExistingParameters.Contains(parName) &&
                        _dataReaderParameterInfo[parName].parameterType != null)
                    {
                        // A column counts as an ID column only if it has several space-separated
                        // words and one of them equals "id" in any case. For example, "Room Id"
                        // matches, while "Id" and "RoomId" do not.
                        string[] names = parName.Split(' ');
                        bool nameContainsId = false;

                        if (names.Length > 1)
                        {
                            for (int i = 0; i < names.Length; i++)
                            {
                                if (names[i].ToLower().Equals("id"))
                                {
                                    nameContainsId = true;
                                    break;
                                }
                            }
                        }

                        try
                        {
                            // ID columns always go to the IdentityData group. Other columns use
                            // the reader's PG_ParameterGroup, or IdentityData when that is null.
                            if (nameContainsId)
                            {
                                paramDefs[parName] = new AlvoNo.Revit.Extentions.Utilities.SharedParameters.Definition(
                                    parName,
                                    _dataReaderParameterInfo[parName].parameterType,
                                    categories,
                                    GroupTypeId.IdentityData, true, false);
                            }
                            else if (dataReader.PG_ParameterGroup == null)
                            {
                                paramDefs[parName] = new AlvoNo.Revit.Extentions.Utilities.SharedParameters.Definition(
                                    parName,
                                    _dataReaderParameterInfo[parName].parameterType,
                                    categories,
                                    GroupTypeId.IdentityData,
                                    true
                                    , false
                                );
                            }
                            else
                            {
                                paramDefs[parName] = new AlvoNo.Revit.Extentions.Utilities.SharedParameters.Definition(
                                    parName,
                                    _dataReaderParameterInfo[parName].parameterType,
                                    categories,
                                    dataReader.PG_ParameterGroup,
                                    true
                                    , false
                                );
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure here is reported and the loop goes on with the next
                            // column.
                            MessageBox.Show(ex.Message, ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }
                    }
                }

                // Group name fallback: the configured name, then the component name, then "RAS
                // Manager".
                if (string.IsNullOrEmpty(this.SharedParametersGroupName))
                {
                    string sharedGroupName = ConfigAppDomain.GetComponentName();

                    if (string.IsNullOrEmpty(sharedGroupName))
                    {
                        sharedGroupName = "RAS Manager";
                    }

                    // The outcome is read from SharedParameters' lists right after this call, so
                    // those lists must be read before any other check runs.
                    SharedParameters.CheckSharedParameters(_document,
                        RoomSpaceGlobalParameters.tools4RevitSharedFile, sharedGroupName, paramDefs, false);
                }
                else
                {
                    SharedParameters.CheckSharedParameters(_document,
                        RoomSpaceGlobalParameters.tools4RevitSharedFile, this.SharedParametersGroupName, paramDefs,
                        false);
                }

                List<string> existList = SharedParameters.ExistingParametersList;
                List<string> notCreatedList = SharedParameters.NotCreatedParameters;

                forCreationParamDefs =
                    new Dictionary<string, AlvoNo.Revit.Extentions.Utilities.SharedParameters.Definition>();

                // Only visible, non-grouping columns present in the grid are painted dark gray and
                // queued; any other not-created names are skipped.
                foreach (string par in notCreatedList)
                {
                    if (dataReader.bidBrowser.dataGridView.Columns.Contains(par)
                        && dataReader.bidBrowser.dataGridView.Columns[par].Visible &&
                        !dataReader.bidBrowser.GroupFields.Contains(par))
                    {
                        dataReader.bidBrowser.dataGridView.Columns[par].HeaderCell.Style.BackColor =
                            System.Drawing.Color.DarkGray;
                        forCreationParamDefs.Add(par, paramDefs[par]);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the title from the form name and the open file. For example, "C:\data\rooms.xlsx"
        /// gives "FormName - rooms.xlsx", and several open files give a localized "various files"
        /// suffix instead of a name.
        /// </summary>
        void SetFormNameWithOpendFileName()
        {
            this.Text = _formName;


            if (!string.IsNullOrEmpty(_fileName))
            {
                if (dataReader._openFiles.Count > 1)
                {
                    this.Text = this.Text + " - " + Ac.Mui.Localization.GetString("messageOpenedVariousFiles");
                }
                else
                {
                    // Splits only on backslashes, so the last segment of a Windows path is used.
                    string[] fileNameParts = _fileName.Split('\\');
                    this.Text = this.Text + " - " + fileNameParts[fileNameParts.Length - 1];
                }
            }
            else
            {
                this.Text = _formName;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modally shown form. OK reports no element placement.
            this.ExitCode = Global.FormExitCodes.none;
            this.DialogResult = DialogResult.OK;
        }

        private void buttonCreateProjectParameters_Click(object sender, EventArgs e)
        {
            InitializePlaceRoom();
        }

        /// <summary>
        /// Takes the selected row, creates missing shared parameters and closes the form to place the room
        /// </summary>
        private void InitializePlaceRoom()
        {
            // Selection rule: exactly one selected row wins. Otherwise, a grid with just one row
            // accepts any selected cell in it. For example, two selected rows, or one cell in a
            // five-row grid, gets the message and nothing closes.
            SelectedRow = null;

            if (dataReader.bidBrowser.dataGridView.SelectedRows.Count == 1)
            {
                SelectedRow = dataReader.bidBrowser.dataGridView.SelectedRows[0];
            }
            else if (dataReader.bidBrowser.dataGridView.Rows.Count == 1 &&
                     dataReader.bidBrowser.dataGridView.SelectedCells.Count > 0)
            {
                SelectedRow = dataReader.bidBrowser.dataGridView.SelectedCells[0].OwningRow;
            }


            if (SelectedRow == null)
            {
                MessageBox.Show(Ac.Mui.Localization.GetString("messagePleaseSelectOnlyOneRow"),
                    ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            
            // Missing parameters are created before closing, so the room placed afterwards already
            // has them and can receive the row's values.
            if (forCreationParamDefs != null && forCreationParamDefs.Count > 0)
            {
                CreateSharedParametersFromColumns();
            }

            // UI data is collected from the browser before the form closes.
            dataReader.bidBrowser.CollectUiData();

            // Yes together with placeOneElement tells the caller to place one room and then call
            // SetValuesFromDataGridViewForRoom.
            this.DialogResult = DialogResult.Yes;
            this.ExitCode = Global.FormExitCodes.placeOneElement;
            this.Close();
        }

        private void CreateSharedParametersFromColumns()
        {

            // Same group-name choice as SetColors, except that the last fallback is the
            // component's display name rather than a fixed text.
            if (string.IsNullOrEmpty(this.SharedParametersGroupName))
            {
                string sharedGroupName = ConfigAppDomain.GetComponentName();

                if (string.IsNullOrEmpty(sharedGroupName))
                {
                    sharedGroupName = CurrentComponent.Component.DisplayName;
                }

                DataReaderSharedParametersManager.CreateSharedParametersFromColumns(
                    _document, BuiltInCategory.OST_Rooms, RoomSpaceGlobalParameters.tools4RevitSharedFile,
                    sharedGroupName, forCreationParamDefs, true);
            }
            else
            {
                DataReaderSharedParametersManager.CreateSharedParametersFromColumns(
                    _document, BuiltInCategory.OST_Rooms, RoomSpaceGlobalParameters.tools4RevitSharedFile,
                    this.SharedParametersGroupName, forCreationParamDefs, true);
            }


            // Rerunning SetColors rebuilds the lists, so the columns just created lose their dark
            // gray and drop out of forCreationParamDefs.
            SetColors();
        }


        /// <summary>
        /// Should set parameters from data grid view of the data reader files
        /// </summary>
        /// <param name="param">Parameter that should be set</param>
        /// <param name="p">Name of name of the parameter</param>
        /// <param name="value">Value that should be set.</param>
        private void SetParameterFromDataGridView(Parameter param, string p, object value)
        {
            // A value is written only when the parameter is writable and the column's data type
            // matches the storage type: double to Double, string to String, int to Integer. Any
            // other combination writes nothing. A failed cast, such as an empty DBNull cell,
            // throws to the caller, which shows the column name.
            if (!param.IsReadOnly && param.StorageType == StorageType.Double)
            {
                if (dataReader.bidBrowser.DataTable.Columns[p].DataType == typeof(double))
                {
                    if (_dataReaderParameterInfo.ContainsKey(p) && _dataReaderParameterInfo != null &&
                        _dataReaderParameterInfo[p].displayUnitType != null)
                    {
                        // Doubles are converted from display units to Revit internal units. The
                        // document's units for the unit type are tried first, then the column's
                        // display unit type. If both fail, the outer catch keeps the raw value,
                        // which is then written unchanged.
                        try
                        {
                            double valueDouble = 0;
                            
                            try
                            {
                                valueDouble = MyUnit.CovertToAPI((double) value, _document,
                                    _dataReaderParameterInfo[p].unitType);
                            }
                            catch
                            {
                                valueDouble = MyUnit.CovertToAPI((double) value,
                                    _dataReaderParameterInfo[p].displayUnitType);
                            }   
                            
                            value = valueDouble;
                        }
                        catch
                        {
                        }

                    }

                    param.Set((Double) value);
                }
            }
            else if (!param.IsReadOnly && param.StorageType == StorageType.String)
            {
                if (dataReader.bidBrowser.DataTable.Columns[p].DataType == typeof(string))
                {
                    {
                        param.Set((string) value);
                    }
                }
            }
            else if (!param.IsReadOnly && param.StorageType == StorageType.Integer)
            {
                if (dataReader.bidBrowser.DataTable.Columns[p].DataType == typeof(int))
                {
                    {
                        param.Set((int) value);
                    }
                }
            }
        }

        #endregion

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves ExitCode as it was set on Load.
            this.DialogResult = DialogResult.Cancel;
        }

        private void DataReaderForm_Load(object sender, EventArgs e)
        {
            // These reader menu items are hidden whenever this form loads.
            dataReader.menuItemOpenTemplateDirectory.Visible = false;
            dataReader.menuItemSave.Visible = false;
            dataReader.menuItemSaveView.Visible = false;
            dataReader.menuItemAdd.Visible = false;

            if (this._uiApp != null && this._uiApp.Application != null &&
                this._uiApp.ActiveUIDocument != null && this._uiApp.ActiveUIDocument.Document != null)
            {
                // In a family document the Insert button is disabled, so no room placement can
                // start there.
                if (this._uiApp.ActiveUIDocument.Document.IsFamilyDocument)
                {
                    buttonCreateProjectParameters.Enabled = false;
                }
                else
                {
                    buttonCreateProjectParameters.Enabled = true;
                }
            }

            this.buttonCreateProjectParameters.Text = Ac.Mui.Localization.GetString("buttonInsertSelectedRoom");
            // Runs on every load, so each instance reopens at the previous instance's saved place.
            this.SetPosition();

            if (this.DisableButtons)
            {
                DisableButtonsForForm();
            }
        }

        /// <summary>
        /// Disposes the reader's button controls that this form does not offer. Each one is checked
        /// for null first.
        /// </summary>
        private void DisableButtonsForForm()
        {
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

        private void DataReaderForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Kept in static fields so the next instance can restore them in SetPosition.
            InsertRoomsDataReaderForm.locationX = this.Location.X;
            InsertRoomsDataReaderForm.locationY = this.Location.Y;
            InsertRoomsDataReaderForm.height = this.Height;
            InsertRoomsDataReaderForm.width = this.Width;
        }

        private void SetPosition()
        {
            // A saved X of 0 is read as "nothing saved". The first opening goes to (100,100) at
            // the designer size, and a window closed at X 0 is treated the same way.
            if (InsertRoomsDataReaderForm.locationX != 0)
            {
                this.Location = new System.Drawing.Point(InsertRoomsDataReaderForm.locationX, InsertRoomsDataReaderForm.locationY);
                this.Size = new System.Drawing.Size(InsertRoomsDataReaderForm.width, InsertRoomsDataReaderForm.height);
            }
            else
            {
                this.Location = new System.Drawing.Point(100, 100);
            }
        }

        /// <summary>
        /// Highlights grid rows whose HVAC id already belongs to rooms in the document. The
        /// id-to-rooms cache is built only once per instance; after that it only grows, through
        /// SetValuesFromDataGridViewForRoom. The id column name comes from the mapping's tooltip
        /// entry when there is one.
        /// </summary>
        private void ColorInsertedRooms()
        {
            try
            {
                if (this.dataReader.bidBrowser.DataTable != null
                    && this.dataReader.bidBrowser.DataGridView != null
                    && this.dataReader.bidBrowser.DataGridView.DataSource != null
                    && this.dataReader.bidBrowser.DataGridView.Rows.Count > 0)
                {
                    if (_roomsWithHVACID == null)
                    {
                        _roomsWithHVACID = new Dictionary<string, List<Room>>();
                        // The cache is filled once, with the current mapping. A mapping loaded
                        // later does not rebuild it.
                        CommonFunctions.ExtractExistingRooms(_document, _roomsWithHVACID, true, this.parameterMappingData);
                    }

                    if (_roomsWithHVACID != null && _roomsWithHVACID.Count > 0)
                    {
                        string hvacIdName = RoomSpaceGlobalParameters.parameterName_HVACId;

                        if (parameterMappingData != null &&
                            parameterMappingData.ContainsByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId))
                        {
                            hvacIdName = parameterMappingData
                                .GetParameterMapedDataByToolTipName(RoomSpaceGlobalParameters.parameterName_HVACId)
                                .Name;
                        }

                        foreach (DataGridViewRow dgvr in dataReader.bidBrowser.DataGridView.Rows)
                        {
                            // Any error in this pass, for example a cell whose Value is null, is
                            // absorbed by the catch and ends the coloring silently.
                            if ((this.dataReader.bidBrowser.DataGridView.Columns.Contains(hvacIdName)) &&
                                _roomsWithHVACID.ContainsKey(dgvr.Cells[hvacIdName].Value.ToString()))
                            {
                                foreach (DataGridViewCell dgvc in dgvr.Cells)
                                {
                                    // Every cell of a matching row is tinted with ARGB (255, 220,
                                    // 231, 163), except grouping fields and the HVAC id cell
                                    // itself.
                                    if (!dataReader.bidBrowser.GroupFields.Contains(dgvc.OwningColumn.Name) &&
                                        !dgvc.OwningColumn.Name.ToLower().Equals(hvacIdName.ToLower()))
                                    {
                                        dgvc.Style.BackColor = System.Drawing.Color.FromArgb(255, 220, 231, 163);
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

        /// <summary>
        /// Handles F1 through the HelpRequested event hooked in the constructor.
        /// </summary>
        public void OpenHelp(object sender, HelpEventArgs hlpevent)
        {
            ConfigAppDomain.ShowHelp();
        }

        /// <summary>
        /// Call this function in the program
        /// </summary>
        /// <param name="placedRoom"></param>
        public void SetValuesFromDataGridViewForRoom(Autodesk.Revit.DB.Architecture.Room placedRoom)
        {
            // Copies SelectedRow onto a placed room. Visible columns are walked, skipping the Guid
            // column and grouping fields. Each column is resolved to a room parameter, through the
            // mapping or by name, and written by SetParameterFromDataGridView. Revit accepts Set
            // only inside an open transaction. Each failing column, including every column when
            // SelectedRow is null, shows its own message while the loop continues.
            if (placedRoom != null)
            {
                try
                {
                    Parameter param;
                    foreach (DataGridViewColumn colDR in dataReader.bidBrowser.dataGridView.Columns)
                    {
                        if (
                            !colDR.Name.ToLower()
                                .Equals(DataReaderGlobalParameters.columnName_Guid.ToLower()) &&
                            !dataReader.bidBrowser.GroupFields.Contains(colDR.Name)
                            && colDR.Visible
                        )
                        {
                            Parameter parameter = null;

                            if (parameterMappingData == null ||
                                (parameterMappingData != null && !parameterMappingData.ContainsByColumnName(colDR.Name))
                            )
                            {
                                parameter = ParameterUtilsAc.GetParameter(placedRoom, colDR.Name);
                            }
                            else
                            {
                                parameter = parameterMappingData.GetParameterMapedDataByColumnName(colDR.Name)
                                    .GetParameterByMappingData(placedRoom);
                            }

                            if (parameter != null)
                            {
                                try
                                {
                                    SetParameterFromDataGridView(
                                        parameter,
                                        colDR.Name,
                                        SelectedRow.Cells[colDR.Name].Value
                                    );
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message + "\n" + colDR.Name, ConfigAppDomain.GetComponentName(),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }

                    param = null;

                    // The room's HVAC id parameter is found the same way as a column's: through
                    // the mapping's tooltip entry if one exists, otherwise by name.
                    if (parameterMappingData == null ||
                        (parameterMappingData != null && !parameterMappingData.ContainsByToolTipName(
                            RoomSpaceGlobalParameters.parameterName_HVACId))
                    )
                    {
                        param = ParameterUtilsAc.GetParameter(placedRoom, RoomSpaceGlobalParameters.parameterName_HVACId);
                    }
                    else
                    {
                        param = parameterMappingData.GetParameterMapedDataByToolTipName(
                                RoomSpaceGlobalParameters.parameterName_HVACId)
                            .GetParameterByMappingData(placedRoom);
                    }

                    // The new room is added to the cache under its HVAC id, so the next coloring
                    // pass marks its row. For example, a new id "A1" gets a fresh one-room list,
                    // while an existing id appends to its list. Nothing is added while the cache
                    // is still null.
                    if (this._roomsWithHVACID != null &&
                        param != null &&
                        param.HasValue)
                    {
                        if (!(this._roomsWithHVACID.ContainsKey(param.AsString())))
                        {
                            List<Autodesk.Revit.DB.Architecture.Room> roomList =
                                new List<Autodesk.Revit.DB.Architecture.Room>();
                            roomList.Add(placedRoom);
                            this._roomsWithHVACID.Add(param.AsString(), roomList);
                        }
                        else
                        {
                            this._roomsWithHVACID[param.AsString()].Add(placedRoom);
                        }
                    }
                }
                catch
                {

                }
            }
        }
    }
}
