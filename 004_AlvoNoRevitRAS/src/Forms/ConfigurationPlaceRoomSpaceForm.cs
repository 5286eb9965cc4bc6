/*
 * Collects placement settings in a modal dialog: a base level, an upper limit level, limit and
 * base offsets, and a default height. These sit in six fixed rows of one grid: 0 level, 1 upper
 * limit, 2 limit offset, 3 base offset, 4 default height, 5 calculated height. On Load,
 * InitializeLevelsAndTable reads the document's levels, can load the offsets and height from an
 * XML file, and fills the grid. The upper limit is then chosen as the level whose height above the
 * base best matches the default height, and later edits go through CellEndEdit to re-pick it and
 * recompute row 5. OK copies the grid into the public fields, checks the height, writes the file
 * and returns OK, while the element button returns Yes without checks or saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using AlvoNo.Revit.Extentions.RevitAPIUI;
using AlvoNo.Utilities;
using AlvoNo.Utilities.AppDomainUtils;
using AlvoNo.Utilities.Extensions;
using Autodesk.Revit.DB;
using Form = System.Windows.Forms.Form;
using Color = System.Drawing.Color;
using Autodesk.Revit.UI;
using AlvoNo.ElementUtils;
using AlvoNo.Revit.Extentions.Common.Controls;
using Ac.Mui;
using AlvoNo.Revit.UnitUtilities;
using System.Diagnostics.Contracts;

namespace AlvoNo.Revit.RAS.Forms
{
    public partial class ConfigurationPlaceRoomSpaceForm : Form
    {
        /// <summary>
        /// Gives the active document and, in FillLevelDataAndCalculatedHeight and
        /// SetNearestLevelByDefaultH, the active view's level and document; it stays null when only
        /// the parameterless constructor ran.
        /// </summary>
        private UIApplication _uiApp;
        private Document _document;
        /// <summary>
        /// When the default height rounds to zero, FillLevelDataAndCalculatedHeight takes the entry
        /// after the base level's position as the upper limit, so the order of this list decides
        /// which level that is.
        /// </summary>
        private List<Level> _levels;
        /// <summary>
        /// Public so a caller can preset the base level before Load; when left null,
        /// FillLevelDataAndCalculatedHeight takes the active view's level. It is updated from row 0
        /// on OK and on edits to row 0.
        /// </summary>
        public Level InsertionLevel;
        /// <summary>
        /// Preset by a caller. It is read in FillLevelDataAndCalculatedHeight when the default
        /// height rounds to zero, and in SetNearestLevelByDefaultH when useUpperLimit is set.
        /// AssignRoomSpaceInsertionParameters overwrites it from row 1 only if row 1 names a known
        /// level.
        /// </summary>
        public Level UpperLimit;
        /// <summary>
        /// Maps each level name to its Level and is filled once in SetDatagridViewValues; the combo
        /// cells store names, so every lookup from rows 0 and 1 goes through this map.
        /// </summary>
        private Dictionary<string, Level> _levelDic = new Dictionary<string, Level>();
        /// <summary>
        /// Limit and base offsets in document length units, as shown in rows 2 and 3. They are read
        /// back from the grid only in AssignRoomSpaceInsertionParameters; edits to rows 2 and 3
        /// feed RecalCulateUnboundedHeight through locals and leave these fields unchanged.
        /// </summary>
        public double LimitOffset;
        public double BaseOffset;
        /// <summary>
        /// Set to true on OK when the check box is ticked; nothing in this form sets it back to
        /// false.
        /// </summary>
        public bool GoToLevelView;
        /// <summary>
        /// Starts as 4000 and is passed through the millimetre conversion until a loading step
        /// converts it. Afterwards it holds the document-unit value shown in row 4, and
        /// SetNearestLevelByDefaultH uses it as the target height.
        /// </summary>
        public double _defaultH = 4000;
        /// <summary>
        /// When true, rows 0 and 1 are locked, the level combo cells are not created, rows 0 and 1
        /// are not read on OK, and CellEndEdit does nothing.
        /// </summary>
        private bool _disableNotNeededFields = false;
        /// <summary>
        /// When true, rows 0 and 4 are locked and RecalCulateUnboundedHeight copies each calculated
        /// height into the default height.
        /// </summary>
        private bool _disableLevelSelection = false;
        /// <summary>
        /// SetNearestLevelByDefaultH sets this to the gap between the default height and the best
        /// level's height. RecalCulateUnboundedHeight sets it to zero when level selection is
        /// disabled, and a value near zero makes CellEndEdit grey row 5.
        /// </summary>
        public double insertionAndUpperHeight = 0;

        /// <summary>
        /// When null or empty, nothing is loaded on Load and OK shows a warning instead of saving.
        /// </summary>
        private string _configurationFile;
        /// <summary>
        /// Stays false until SetDatagridViewValues finishes, so CellEndEdit ignores edits made
        /// before the grid is filled.
        /// </summary>
        private bool isLoaded = false;

        /// <summary>
        /// Both this flag and RowIndexesForHide must be set before Load for the listed row indexes
        /// to be hidden.
        /// </summary>
        public bool HideRows = false;
        public List<int> RowIndexesForHide;
        /// <summary>
        /// Null when no file name was given or loading threw. SetDatagridViewValues uses null to
        /// tell that _defaultH still needs its unit conversion, and SetNearestLevelByDefaultH reads
        /// the stored values.
        /// </summary>
        private RoomSpaceConfigurationMembers _configuration;

        /// <summary>
        /// Indican si se debe usar el nivel estrictamente de límite superior
        /// </summary>
        public bool useUpperLimit;

        //Lista de vistas en planta
        private List<ViewPlan> _viewFloorPlans;

        /// <summary>
        /// Every other constructor chains to this one, so the grid's editing hook and the localized
        /// control texts are in place before any field is assigned.
        /// </summary>
        public ConfigurationPlaceRoomSpaceForm()
        {
            InitializeComponent();              
            this.dataGridViewParameters.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridViewParameters_EditingControlShowing);

            Localization.SetControlsText(this);
        }

        /// <summary>
        /// Runs each time a cell's editor is shown; only combo editors, which rows 0 and 1 use, get
        /// the selection handler.
        /// </summary>
        private void dataGridViewParameters_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var comboControl = e.Control as DataGridViewComboBoxEditingControl;

            if (comboControl != null)
            {
                //Adding event handler. 
                comboControl.SelectedIndexChanged += comboControl_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// Has no body; level selections take effect through CurrentCellDirtyStateChanged and
        /// CellEndEdit instead.
        /// </summary>
        private void comboControl_SelectedIndexChanged(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Reads the document from the active UI document, so ActiveUIDocument must be set when
        /// this runs.
        /// </summary>
        public ConfigurationPlaceRoomSpaceForm(UIApplication uiApp) : this()
        {
            this._uiApp = uiApp;
            this._document = uiApp.ActiveUIDocument.Document;
        }

        public ConfigurationPlaceRoomSpaceForm(UIApplication uiApp, string formName) : this(uiApp)
        {
            this.Text = formName;
        }

        public ConfigurationPlaceRoomSpaceForm(UIApplication uiApp, string formName, string configurationFile) : this(uiApp, formName)
        {
            _configurationFile = configurationFile;
        }

        public ConfigurationPlaceRoomSpaceForm(UIApplication uiApp, string formName, string configurationFile, bool disableNotNeededFields) : this(uiApp, formName, configurationFile)
        {
            _disableNotNeededFields = disableNotNeededFields;
        }

        /// <summary>
        /// The longest overload; each shorter one fills its part of the chain, so flags not passed
        /// stay false.
        /// </summary>
        public ConfigurationPlaceRoomSpaceForm(UIApplication uiApp, string formName, string configurationFile, bool disableNotNeededFields, bool disableLevelSelection) : this(uiApp, formName, configurationFile, disableNotNeededFields)
        {
            this._disableLevelSelection = disableLevelSelection;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            OKClickMethod();
        }

        /// <summary>
        /// Stops without closing when AssignRoomSpaceInsertionParameters rejects a default height
        /// below 0.001. Row 4 is then parsed again because the assign step returns true even when
        /// the text is not a number. Such text, or a value below 0.001, shows the unbounded height
        /// message and keeps the dialog open. Only after both checks does it record the check box,
        /// save the file and set OK, which ends ShowDialog.
        /// </summary>
        internal void OKClickMethod()
        {
            if (AssignRoomSpaceInsertionParameters())
            {

                try
                {
                    if (Convert.ToDouble(dataGridViewParameters.Rows[4].Cells["Value"].Value.ToString()) < 0.001)
                    {
                        MessageBox.Show(Localization.GetString("messageUnboundedHeightValue"), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                }
                catch
                {
                    MessageBox.Show(Localization.GetString("messageUnboundedHeightValue"), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (checkBoxGotoViewbyLevel.Checked == true)
                {
                    this.GoToLevelView = true;
                }

                // A failed or skipped save only shows a message; the dialog still returns OK.
                SerializeConfigurationData();

                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Writes LimitOffset, BaseOffset and _defaultH through Document_Length_DUT_ToApi.
        /// DeserializeConfigurationFile applies Document_Length_DUT_FromApi to the same three
        /// values, so the file holds them on the ToApi side of that conversion.
        /// </summary>
        private void SerializeConfigurationData()
        {
            if (!string.IsNullOrEmpty(_configurationFile))
            {
                try
                {
                    // The constructor takes limit offset, base offset, then default height, the
                    // same order used in DeserializeConfigurationFile.
                    RoomSpaceConfigurationMembers roomSpaceConfiguration = new RoomSpaceConfigurationMembers(LimitOffset.Document_Length_DUT_ToApi(_document), BaseOffset.Document_Length_DUT_ToApi(_document), _defaultH.Document_Length_DUT_ToApi(_document));

                    ApplicationData.SerializeXml(roomSpaceConfiguration, _configurationFile);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format(Localization.GetString("messageUnexpectedError") + "\n" + ex.Message, _configurationFile.GetFilePath()), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(string.Format(Localization.GetString("messageFileNameWasNotDefined"), _configurationFile.GetFilePath()), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Copies the grid into the public fields. Rows 0 and 1 are read only while level fields
        /// are enabled and levels exist, and a name not in _levelDic leaves the field as it was.
        /// Offsets that don't parse become 0. It returns false only when row 4 parses to below
        /// 0.001, after the offsets were already stored. Row 4 text that does not parse still gives
        /// true, and _defaultH is replaced by its own value run through the millimetre and document
        /// conversions and rounded to three decimals.
        /// </summary>
        public bool AssignRoomSpaceInsertionParameters()
        {
            
            if (!_disableNotNeededFields)
            {
                if (_levelDic != null && _levelDic.Count > 0)
                {
                    string insertionLevelName = dataGridViewParameters.Rows[0].Cells["Value"].Value.ToString();

                    if (_levelDic.ContainsKey(insertionLevelName))
                    {
                        InsertionLevel = _levelDic[insertionLevelName];
                    }

                    string upperLimitName = dataGridViewParameters.Rows[1].Cells["Value"].Value.ToString();
                    if (_levelDic.ContainsKey(upperLimitName))
                    {
                        UpperLimit = _levelDic[upperLimitName];
                    }
                }
            }

            try
            {
                LimitOffset = Convert.ToDouble(dataGridViewParameters.Rows[2].Cells["Value"].Value.ToString());
            }
            catch
            {
                LimitOffset = 0;
            }

            try
            {
                BaseOffset = Convert.ToDouble(dataGridViewParameters.Rows[3].Cells["Value"].Value.ToString());
            }
            catch
            {
                BaseOffset = 0;
            }

            try
            {
                _defaultH = Convert.ToDouble(dataGridViewParameters.Rows[4].Cells["Value"].Value.ToString());

                if (_defaultH < 0.001)
                {
                    MessageBox.Show(Localization.GetString("messageDefaultHeight"), ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            catch
            {
                // Uses the same conversion as the no-file branch of DeserializeConfigurationFile,
                // applied to whatever _defaultH held before.
                double defaultH = _defaultH.DUT_MILLIMETERS_ToApi();
                defaultH = defaultH.Document_Length_DUT_FromApi(_document);
                _defaultH = Math.Round(defaultH, 3);
            }
           
            return true;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// InitializeLevelsAndTable must run first, because DisableControls, the row locking below
        /// and HideDataGridRows all address rows that exist only after the table is bound.
        /// </summary>
        private void ConfigurationPlaceRoomSpaceForm_Load(object sender, EventArgs e)
        {
            InitializeLevelsAndTable();


            MyGUI.SetFormLocationByMouse(this);

            if (_disableNotNeededFields)
            {
                DisableControls();
            }

            // Locks the base level and the default height; with this flag set,
            // RecalCulateUnboundedHeight writes row 4 itself.
            if (_disableLevelSelection)
            {
                dataGridViewParameters.Rows[0].Cells["Value"].Style.BackColor = Color.LightGray;
                dataGridViewParameters.Rows[0].Cells["Value"].ReadOnly = true;

                dataGridViewParameters.Rows[4].Cells["Value"].Style.BackColor = Color.LightGray;
                dataGridViewParameters.Rows[4].Cells["Value"].ReadOnly = true;
            }

           
           

           

            if (RowIndexesForHide != null && HideRows)
            {
                HideDataGridRows(RowIndexesForHide);
            }
            


        }

        /// <summary>
        /// The grid throws when asked to hide the row its CurrencyManager holds as the current
        /// position, so binding is suspended while rows are made invisible and resumed afterwards.
        /// It does nothing when the grid has no data source yet, and any exception, such as an
        /// index outside the six rows, is swallowed.
        /// </summary>
        public void HideDataGridRows(List<int> rowIndexes)
        {
            try
            {
                if (dataGridViewParameters != null && dataGridViewParameters.DataSource != null)
                {
                    CurrencyManager cm = (CurrencyManager)BindingContext[dataGridViewParameters.DataSource];
                    cm.SuspendBinding();
                    foreach (int i in rowIndexes)
                    {
                        dataGridViewParameters.Rows[i].Visible = false;
                    }
                    cm.ResumeBinding();
                }
            }
            catch
            {

            }
            
            
                    }

        /// <summary>
        /// Builds six empty rows in a DataTable bound to the grid; the Value column is given no
        /// type, so it is a string column. The file is loaded before SetDatagridViewValues because
        /// that step reads _configuration, _defaultH and both offsets.
        /// </summary>
        public void InitializeLevelsAndTable()
        {

            _levels = _document.GetLevelsFromDocument();
            _viewFloorPlans = _document.GetFloorPlanViewsFromDocument();

            DataTable dt = new DataTable();
            dt.Columns.Add("Parameter", typeof(string));
            dt.Columns.Add("Value");
            for (int i = 0; i < 6; i++)
            {
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
            }

            dataGridViewParameters.DataSource = dt;


            if (!string.IsNullOrEmpty(_configurationFile))
            {
                DeserializeConfigurationFile();
            }







            SetDatagridViewValues();
        }

        /// <summary>
        /// Creates an instance only to get the type passed to DeserializeXml. A file that loads
        /// gives the three values converted to document units and rounded to three decimals. A file
        /// that fails to load resets the offsets to 0 and sets _defaultH to 4000 converted through
        /// millimetres into document units. It also stores a new configuration with those values,
        /// so _configuration is not null and SetDatagridViewValues will not convert _defaultH
        /// again. Any other exception leaves _configuration null.
        /// </summary>
        private void DeserializeConfigurationFile()
        {
            try
            {
                _configuration = new RoomSpaceConfigurationMembers();

                try
                {
                    _configuration = (RoomSpaceConfigurationMembers)_configuration.GetType().DeserializeXml(_configurationFile);
                }
                catch
                {
                    _configuration = null;
                }

                if (_configurationFile != null && _configuration != null)
                {
                    _defaultH = Math.Round(_configuration.DefaultHeight.Document_Length_DUT_FromApi(_document), 3);
                    LimitOffset = Math.Round(_configuration.LimitOffset.Document_Length_DUT_FromApi(_document), 3);
                    BaseOffset = Math.Round(_configuration.BaseOffset.Document_Length_DUT_FromApi(_document), 3);
                }
                else
                {
                    double defaultH = 4000d.DUT_MILLIMETERS_ToApi();
                    defaultH = defaultH.Document_Length_DUT_FromApi(_document);
                    _defaultH = defaultH;
                    LimitOffset = 0;
                    BaseOffset = 0;
                    _configuration = new RoomSpaceConfigurationMembers(0, 0, defaultH);
                }

            }
            catch (Exception)
            {
                _configuration = null;
            }
        }

        /// <summary>
        /// Locks rows 0 and 1 and greys both their cells, and disables the element button and the
        /// check box.
        /// </summary>
        private void DisableControls()
        {
            buttonSelectInsertionLimitByElement.Enabled = false;
            checkBoxGotoViewbyLevel.Enabled = false;

            dataGridViewParameters.Rows[0].Cells["Value"].ReadOnly = true;
            dataGridViewParameters.Rows[0].Cells["Parameter"].Style.BackColor = Color.LightGray;
            dataGridViewParameters.Rows[0].Cells["Value"].Style.BackColor = Color.LightGray;

            dataGridViewParameters.Rows[1].Cells["Value"].ReadOnly = true;
            dataGridViewParameters.Rows[1].Cells["Parameter"].Style.BackColor = Color.LightGray;
            dataGridViewParameters.Rows[1].Cells["Value"].Style.BackColor = Color.LightGray;
        }

        /// <summary>
        /// When the document has no levels, it only sets isLoaded, leaving the value cells empty.
        /// Otherwise it labels and locks the parameter column and locks row 5. It builds the name
        /// table for the level combos, fills _levelDic, and writes rows 2 to 4 after
        /// FillLevelDataAndCalculatedHeight, which may change LimitOffset.
        /// </summary>
        private void SetDatagridViewValues()
        {
            if (_levels != null && _levels.Count > 0)
            {
                // Sorting is turned off so the rows keep the fixed indexes every method relies on.
                dataGridViewParameters.Columns["Parameter"].SortMode = DataGridViewColumnSortMode.NotSortable;
                dataGridViewParameters.Columns["Value"].SortMode = DataGridViewColumnSortMode.NotSortable;

                dataGridViewParameters.Columns["Parameter"].HeaderText = Localization.GetString("labelParameter", "Parameter");
                dataGridViewParameters.Columns["Value"].HeaderText = Localization.GetString("checkBoxValue", "Value");

                dataGridViewParameters.Rows[0].Cells["Parameter"].Value = Localization.GetString("cellValueLevel");
                dataGridViewParameters.Rows[1].Cells["Parameter"].Value = Localization.GetString("cellValueUpperLimit");
                dataGridViewParameters.Rows[2].Cells["Parameter"].Value = Localization.GetString("cellValueLimitOffset");
                dataGridViewParameters.Rows[3].Cells["Parameter"].Value = Localization.GetString("cellValueBaseOffset");
                dataGridViewParameters.Rows[4].Cells["Parameter"].Value = Localization.GetString("cellValueDefaultHeight");
                dataGridViewParameters.Rows[5].Cells["Parameter"].Value = Localization.GetString("cellValueCalculatedHeight");



                dataGridViewParameters.Rows[0].Cells["Parameter"].ReadOnly = true;
                dataGridViewParameters.Rows[1].Cells["Parameter"].ReadOnly = true;
                dataGridViewParameters.Rows[2].Cells["Parameter"].ReadOnly = true;
                dataGridViewParameters.Rows[3].Cells["Parameter"].ReadOnly = true;
                dataGridViewParameters.Rows[4].Cells["Parameter"].ReadOnly = true;
                dataGridViewParameters.Rows[5].Cells["Parameter"].ReadOnly = true;


                //REadonly just for now
                dataGridViewParameters.Rows[5].Cells["Parameter"].Style.BackColor = Color.LightGray;
                dataGridViewParameters.Rows[5].Cells["Value"].ReadOnly = true;
                dataGridViewParameters.Rows[5].Cells["Value"].Style.BackColor = Color.LightGray;

                // Key and Value both hold the level name, so the combo cells' values are names,
                // not Level objects.
                DataTable dt = new DataTable();
                dt.Columns.Add("Key");
                dt.Columns.Add("Value");


                List<string> levelNames = new List<string>();

                foreach (Level level in _levels)
                {
                    if (level != null)
                    {


                        dt.Rows.Add(new object[] { level.Name, level.Name });
                        // _levelDic is never cleared and Dictionary.Add throws on a name already
                        // present, so this must run only once per form.
                        _levelDic.Add(level.Name, level);
                        levelNames.Add(level.Name);
                    }
                }

                // A null _configuration means no file was loaded, so _defaultH still holds the
                // millimetre value and is converted to document units here.
                if (_configuration == null)
                {
                    _defaultH = Math.Round(_defaultH.DUT_MILLIMETERS_ToApi().Document_Length_DUT_FromApi(_document), 3);
                }

                // Skipped when level fields are disabled, so rows 0, 1 and 5 stay empty in that
                // mode.
                if (!_disableNotNeededFields)
                {
                    FillLevelDataAndCalculatedHeight(dt,levelNames);
                }

                dataGridViewParameters.Rows[2].Cells["Value"].Value = LimitOffset;
                dataGridViewParameters.Rows[3].Cells["Value"].Value = BaseOffset;


                // _defaultH already holds document units at this point.
                if (_configuration != null)
                {
                    // Both branches write the same rounded value, since _defaultH is already in
                    // document units in either case.
                    dataGridViewParameters.Rows[4].Cells["Value"].Value = Math.Round(_defaultH, 3);
                }
                else
                {
                    double defaultH = _defaultH;
                    dataGridViewParameters.Rows[4].Cells["Value"].Value = Math.Round(defaultH,3);

                }
            }

            isLoaded = true;
        }

        /// <summary>
        /// Turns rows 0 and 1 into combo cells, each with its own DataView over the same level
        /// table, then picks the base and upper levels and writes row 5. Row 5 is upper elevation
        /// minus base elevation plus LimitOffset minus BaseOffset, rounded to three decimals. For
        /// example, in document units, a base at 0, an upper level at 3000, a limit offset of 200
        /// and a base offset of 100 give 3100.
        /// </summary>
        private void FillLevelDataAndCalculatedHeight(DataTable dataLevels, List<string> levelNames)
        {
            DataGridViewComboBoxCell cell1 = new DataGridViewComboBoxCell();
            DataGridViewComboBoxCell cell2 = new DataGridViewComboBoxCell();
            cell1.DataSource = new DataView(dataLevels);
            cell1.ValueMember = "Key";
            cell1.DisplayMember = "Value";

            dataGridViewParameters.Rows[0].Cells["Value"] = cell1;

            double InsertionLevelElevation = 0;

            // A preset InsertionLevel wins; otherwise the active view's level is used. With
            // neither, the base elevation stays 0 and row 0 is left empty.
            if (InsertionLevel != null)
            {
                InsertionLevelElevation = InsertionLevel.Elevation;
                InsertionLevelElevation = InsertionLevelElevation.Document_Length_DUT_FromApi(_document);
            }
            else
            if (InsertionLevel == null && _uiApp != null && _uiApp.ActiveUIDocument != null && _uiApp.ActiveUIDocument.ActiveView != null && _uiApp.ActiveUIDocument.ActiveView.GenLevel != null)
            {
                InsertionLevel = _uiApp.ActiveUIDocument.ActiveView.GenLevel;
                InsertionLevelElevation = InsertionLevel.Elevation.Document_Length_DUT_FromApi(_document);
            }


            if (InsertionLevel != null)
            {
                dataGridViewParameters.Rows[0].Cells["Value"].Value = InsertionLevel.Name;

            }

            cell2.DataSource = new DataView(dataLevels);
            cell2.ValueMember = "Key";
            cell2.DisplayMember = "Value";

            dataGridViewParameters.Rows[1].Cells["Value"] = cell2;


            double calculatedHeight = 0;

            // The int cast truncates, so any default height below 1 counts as zero: 0.999 stays
            // 0.999 after rounding and then becomes 0. In that case the upper limit is UpperLimit
            // when preset. Otherwise it is the entry after the base level in _levels, or the base
            // level itself when that is the last entry.
            if ((int)Math.Round(_defaultH, 3) == 0 && UpperLimit != null)
            {
                dataGridViewParameters.Rows[1].Cells["Value"].Value = UpperLimit.Name;
                calculatedHeight = UpperLimit.Elevation;
            }
            else
            if ((int)Math.Round(_defaultH, 3) == 0)
            {
                // InsertionLevel must be set here; its position in levelNames is then used as an
                // index into _levels.
                int levelIndex = levelNames.IndexOf(InsertionLevel.Name);

                if (levelIndex == _levels.Count - 1)
                {
                    dataGridViewParameters.Rows[1].Cells["Value"].Value = InsertionLevel.Name;
                    calculatedHeight = InsertionLevel.Elevation;
                }
                else
                {
                    dataGridViewParameters.Rows[1].Cells["Value"].Value = _levels[levelIndex + 1].Name;
                    calculatedHeight = _levels[levelIndex + 1].Elevation;
                }
            }
            else
            {
                // A non-zero default height sets row 1 to the level whose height above the base
                // best matches it.
                SetNearestLevelByDefaultH();

                // If row 1 holds no known level name, the lookup throws; the base level then
                // stands as the upper limit and the default height as the limit offset.
                try
                {
                    calculatedHeight = _levelDic[dataGridViewParameters.Rows[1].Cells["Value"].Value.ToString()].Elevation;
                    calculatedHeight = calculatedHeight.Document_Length_DUT_FromApi(_document);
                }
                catch
                {
                    // Example: with a default height of 4000 and a base offset of 0, row 5 becomes
                    // 4000, because the upper and base elevations cancel.
                    calculatedHeight = InsertionLevelElevation;
                    LimitOffset = _defaultH;
                }

               
            }

            dataGridViewParameters.Rows[5].Cells["Value"].Value = Math.Round(calculatedHeight - InsertionLevelElevation + LimitOffset - BaseOffset, 3);
        }

        /// <summary>
        /// Builds a separate combo cell whose Key column holds the Level objects themselves, with
        /// its value set to the first level, and replaces the caller's cell with it through ref.
        /// _levels must hold at least one entry.
        /// </summary>
        public void SetDataSource(ref DataGridViewCell cell)
        {
            DataTable laevelTable = new DataTable();
            laevelTable.Columns.Add("Key");
            laevelTable.Columns.Add("Value");

            foreach (Level level in _levels)
            {
                if (level != null)
                {
                    laevelTable.Rows.Add(new object[] { level, level.Name });
                }
            }

            DataGridViewComboBoxCell levelDataSource = new DataGridViewComboBoxCell();
            levelDataSource.DataSource = laevelTable;
            levelDataSource.ValueMember = "Key";
            levelDataSource.DisplayMember = "Value";
            levelDataSource.Value = _levels[0];

            cell = levelDataSource;
        }

        /// <summary>
        /// Commits a combo change in rows 0 or 1 at once, so CellEndEdit runs and rows 1 and 5
        /// update without the user leaving the cell.
        /// </summary>
        private void dataGridViewParameters_CurrentCellDirtyStateChanged_1(object sender, EventArgs e)
        {
            var dataGridView = sender as DataGridView;


            if (dataGridView != null && dataGridView.SelectedCells.Count != 0)
            {
                if (dataGridView.SelectedCells[0].RowIndex == 0
                    || dataGridView.SelectedCells[0].RowIndex == 1)
                {
                    dataGridViewParameters.EndEdit();
                }
            }
        }

        /// <summary>
        /// Having a handler, even an empty one, stops the grid from showing its default error
        /// dialog, for example when a combo cell's value is not among its items.
        /// </summary>
        private void dataGridViewParameters_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        private void dataGridViewParameters_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {



        }

        /// <summary>
        /// Reads the level names in rows 0 and 1 and the offsets in rows 2 and 3, then writes row
        /// 5. Unknown names give elevation 0 and unparsable offsets give 0. For example, an
        /// elevation difference of 3000 in document units, a limit offset of 200 and a base offset
        /// of 100 give 3100. It does not change the LimitOffset and BaseOffset fields.
        /// </summary>
        private void RecalCulateUnboundedHeight()
        {



            double upperLimitElevation = 0;
            double InsertionLevelElevation = 0;
            double limitOffset = 0;
            double baseOffset = 0;


            if (_levelDic != null && _levelDic.Count > 0)
            {
                string insertionLevelName = dataGridViewParameters.Rows[0].Cells["Value"].Value.ToString();

                if (_levelDic.ContainsKey(insertionLevelName))
                {
                    InsertionLevelElevation = _levelDic[insertionLevelName].Elevation;
                }

                string upperLimitName = dataGridViewParameters.Rows[1].Cells["Value"].Value.ToString();
                if (_levelDic.ContainsKey(upperLimitName))
                {
                    upperLimitElevation = _levelDic[upperLimitName].Elevation;
                }

            }

            try
            {
                limitOffset = Convert.ToDouble(dataGridViewParameters.Rows[2].Cells["Value"].Value.ToString());
            }
            catch
            {
                limitOffset = 0;
            }

            try
            {
                baseOffset = Convert.ToDouble(dataGridViewParameters.Rows[3].Cells["Value"].Value.ToString());
            }
            catch
            {
                baseOffset = 0;
            }



            double calculatedHeight = Math.Round((upperLimitElevation - InsertionLevelElevation).Document_Length_DUT_FromApi(_document) + limitOffset - baseOffset, 3);

            dataGridViewParameters.Rows[5].Cells["Value"].Value =  calculatedHeight;

            // With level selection locked, the default height follows the calculated height. Since
            // _defaultH has just been set to that value, insertionAndUpperHeight becomes 0, which
            // makes CellEndEdit grey row 5.
            if (_disableLevelSelection)
            {
                _defaultH = calculatedHeight;
                dataGridViewParameters.Rows[4].Cells["Value"].Value = calculatedHeight;
                insertionAndUpperHeight = _defaultH - calculatedHeight;
            }



        }

        /// <summary>
        /// Reacts to a finished edit only after loading and when level fields are enabled. Rows 2
        /// and 3 are checked as numbers, and a bad entry is reset to 0 with no recalculation. Row 4
        /// becomes the new default height and re-picks the upper level, and row 0 sets the base
        /// level and re-picks. Any other row, including the upper limit in row 1, only recalculates
        /// row 5.
        /// </summary>
        private void dataGridViewParameters_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {


            if (isLoaded && !_disableNotNeededFields)
            {
                bool changeUnboundedHeight = true;

                var dataGridView = sender as DataGridView;
                if (dataGridView != null && dataGridView.SelectedCells.Count != 0)
                {
                    if (e.RowIndex == 2 || e.RowIndex == 3)
                    {
                        try
                        {
                            Convert.ToDouble(dataGridViewParameters.Rows[e.RowIndex].Cells["Value"].Value.ToString());
                        }
                        catch
                        {
                            MessageBox.Show(Localization.GetString("messageWrongDataType"), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);

                            dataGridViewParameters.Rows[e.RowIndex].Cells["Value"].Value = 0d;
                            changeUnboundedHeight = false;
                        }
                    }
                    else if (e.RowIndex == 4)
                    {
                        try
                        {
                            var value = Convert.ToDouble(dataGridViewParameters.Rows[e.RowIndex].Cells["Value"].Value.ToString());
                            // SetNearestLevelByDefaultH uses the LimitOffset and BaseOffset
                            // fields, not the values currently in rows 2 and 3.
                            _defaultH = value;

                            changeUnboundedHeight = false;

                            if (!_disableNotNeededFields)
                            {
                                SetNearestLevelByDefaultH();
                                changeUnboundedHeight = true;
                            }
                        }
                        catch
                        {
                            MessageBox.Show(Localization.GetString("messageWrongDataType"), ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);

                            // Restores the cell from the current _defaultH, run through the
                            // millimetre and document conversions.
                            double defaultH = _defaultH.DUT_MILLIMETERS_ToApi();
                            defaultH = defaultH.Document_Length_DUT_FromApi(_document);

                            dataGridViewParameters.Rows[e.RowIndex].Cells["Value"].Value = defaultH;
                            changeUnboundedHeight = false;

                            
                        }


                    }
                    else if (e.RowIndex == 0)
                    {
                        // The row 0 combo holds a level name, which is looked up in _levelDic to
                        // set InsertionLevel before the upper level is re-picked.
                        InsertionLevel = _levelDic[dataGridViewParameters.Rows[0].Cells["Value"].Value.ToString()];
                        SetNearestLevelByDefaultH();
                        changeUnboundedHeight = true;
                    }
                }

                if (changeUnboundedHeight)
                {
                    RecalCulateUnboundedHeight();
                }

                // Row 5 is greyed when the chosen level matched the default height to within
                // 0.0001, or when the default height is about zero.
                if (Math.Abs(insertionAndUpperHeight) < 0.0001 || _defaultH < 0.0001)
                {
                    dataGridViewParameters.Rows[5].Cells["Value"].Style.BackColor = Color.LightGray;
                }
            }
        }

        /// <summary>
        /// Needs _levels, _levelDic and InsertionLevel, and does nothing without them. For each
        /// non-null level, it computes the height that level would give above the base, in document
        /// units with the offsets applied and rounded to three decimals. It keeps only positive
        /// heights and picks the one closest to _defaultH, keeping the earlier level on a tie.
        /// Example: a base at 0, levels at 3000 and 6000, offsets of 0 and a default height of 4000
        /// give gaps of 1000 and 2000, so the 3000 level is chosen and insertionAndUpperHeight
        /// becomes 1000.
        /// </summary>
        private void SetNearestLevelByDefaultH()
        {
            if (_levels != null && _levelDic != null && InsertionLevel != null)
            {
                double insertionLevelElevation = InsertionLevel.Elevation;
                double minDistance = double.MaxValue;
                string nearestLevelName = String.Empty;
                Level nearestLevel = null;

                for (int i = 0; i < _levels.Count; i++)
                {
                    if (_levels[i] != null)
                    {
                        double levelElevation = _levels[i].Elevation;
                        double calculatedValue = Math.Round((_levels[i].Elevation - insertionLevelElevation).Document_Length_DUT_FromApi(_document) + LimitOffset - BaseOffset, 3);

                        // Levels at or below the base give a height of zero or less and are
                        // skipped; the base level itself passes only when LimitOffset exceeds
                        // BaseOffset.
                        if (calculatedValue > 0)
                        {
                            double dif = Math.Abs(_defaultH - calculatedValue);
                            if (dif < minDistance)
                            {
                                minDistance = dif;
                                insertionAndUpperHeight = minDistance;
                                nearestLevelName = _levels[i].Name;
                                nearestLevel = _levels[i];
                            }
                        }

                    }
                }


                // If the base level itself won, LevelUtils.GetNearestLevel is asked instead. It
                // gets the base elevation and the stored configuration's default height plus limit
                // offset minus base offset, and its answer is used only when its name is in
                // _levelDic. Any exception, for example with _configuration null, keeps the base
                // level.
                try
                {
                    if (nearestLevel != null && nearestLevel.Id.IntOrLong() == InsertionLevel.Id.IntOrLong())
                    {

                        double calculatedValue = _configuration.DefaultHeight + _configuration.LimitOffset - _configuration.BaseOffset;
                        nearestLevel = LevelUtils.GetNearestLevel(insertionLevelElevation, calculatedValue, _uiApp.ActiveUIDocument.Document);

                        if (nearestLevel != null && _levelDic.ContainsKey(nearestLevel.Name))
                        {
                            nearestLevelName = nearestLevel.Name;
                        }
                    }
                }
                catch
                { }

                // Row 1 changes only when the chosen name is a key of _levelDic. A preset
                // UpperLimit then overrides the nearest level when useUpperLimit is set, and row 5
                // is recalculated at once; otherwise row 5 is left for the caller.
                if (_levelDic.ContainsKey(nearestLevelName))
                {


                    if (useUpperLimit && UpperLimit != null && _levelDic.ContainsKey(UpperLimit.Name))
                    {
                        dataGridViewParameters.Rows[1].Cells["Value"].Value = _levelDic[UpperLimit.Name].Name;
                        RecalCulateUnboundedHeight();
                        return;
                    }


                    dataGridViewParameters.Rows[1].Cells["Value"].Value = _levelDic[nearestLevelName].Name;

                }

            }
        }




        /// <summary>
        /// Stores the grid values as OK does, but without the height checks, the check box or
        /// saving the file, and ends ShowDialog with Yes so the caller can tell this apart from OK.
        /// The return value of AssignRoomSpaceInsertionParameters is ignored, so a rejected height
        /// still returns Yes.
        /// </summary>
        private void buttonSelectInsertionLimitByElement_Click(object sender, EventArgs e)
        {
            AssignRoomSpaceInsertionParameters();
            DialogResult = DialogResult.Yes;
        }
    }
}
