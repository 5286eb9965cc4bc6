/*
 * Edits named presets of area-creation rule parameters and creates areas from rooms in the active
 * Revit area plan. All presets live in one XML file named by PreselectedRulesXML.xmlFileName. Load
 * seeds that file from a language default file or from three built-in presets when it is missing
 * or empty. Each Save, Save As, Rename, Delete or default change rereads the file, edits it and
 * writes it back. dgData shows the selected preset, and its cell handlers keep rows 1 to 3 linked.
 * Create Areas copies the grid values into activeParameterSet and passes them to
 * AreaCreationManager.
 */
using Ac.Mui;
using AlvoNo.ElementExtentions.StorageClasses;
using System.ComponentModel;
using System.Data;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using AlvoNo.ElementUtils;
using System;
using AlvoNo.Revit.RAS.Classes;
using AlvoNo.Revit.RAS.Classes.Area;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Point = System.Drawing.Point;
using Color = System.Drawing.Color;
using View = Autodesk.Revit.DB.View;
using Form = System.Windows.Forms.Form;
using ComboBox = System.Windows.Forms.ComboBox;
using System.IO;
using AlvoNo.Utilities;
using AppDomainUtils = AlvoNo.Utilities.AppDomainUtils;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Revit.Extentions;
using Autodesk.Revit.DB.Mechanical;
using AlvoNo.Utilities.Comparers;
using AlvoNo.Revit.Extentions.Common.Controls;

namespace AlvoNo.Revit.RAS.Forms
{
    public partial class AreasInsertConfigurationForm : Form, IF1Help
    {
        /// <summary>
        /// Ids of the four rule parameters that the built-in presets create, cast from raw integers
        /// to BuiltInParameter. RefreshActiveParameterSet converts an Id back to int to find its
        /// grid row when no row has a Name.
        /// </summary>
        private const BuiltInParameter ExternalWallRuleId = (BuiltInParameter)(-1001122);

        private const BuiltInParameter MaximumInteriorWallThicknessRuleId = (BuiltInParameter)(-1012403);

        private const BuiltInParameter InteriorWallCenterlineRuleId = (BuiltInParameter)(-1006434);

        private const BuiltInParameter MinimumOpeningWidthRuleId = (BuiltInParameter)(-1001301);

        private DataView dataTView;

        /// <summary>
        /// The parameter set in use. Load and the combo box handler point it at the selected
        /// preset's rulesParameters. RefreshActiveParameterSet and Refresh write grid values into
        /// it. Save, Save As and Rename store this same object in the file, and Create Areas hands
        /// it to AreaCreationManager.
        /// </summary>
        public RuleParameterSet activeParameterSet;

        /// <summary>
        /// Static, so the bounds of the last closed form carry over to the next instance in the
        /// same process. FormClosing writes all four fields. SetPosition applies them only when
        /// locationX is nonzero, so a form closed at X = 0 opens at the designer's centered
        /// position.
        /// </summary>
        private static int locationX;

        private static int locationY;

        private static int formHeight;

        private static int formWidth;

        public string ExitCode;

        /// <summary>
        /// Must be assigned before Create Areas is clicked. The view check and both room queries
        /// read the active document through it, and buttonOK_Click copies it into
        /// AreaCreationManager's static field.
        /// </summary>
        public UIApplication uiApp;

        public AreasInsertConfigurationForm()
        {
            InitializeComponent();

            // Localized control texts are applied only at run time, not inside the designer.
            if (!DesignMode) Localization.SetControlsText(this);
            // Every read and write of the preset file in this form goes through this static name,
            // so it is set before Load runs.
            PreselectedRulesXML.xmlFileName = "RuleList.xml";
        }

        /// <summary>
        /// Returns true only for an area plan whose area scheme exists and is not the gross
        /// building scheme. Every other case shows the same prompt to pick an area plan view and
        /// returns false, so callers do not need to message the user. That covers a gross scheme, a
        /// missing scheme and any non-plan view.
        /// </summary>
        public bool IsAreaPlanAndNotGross()
        {
            View activeView = uiApp.ActiveUIDocument.ActiveView;
            // Only an AreaPlan ViewPlan reaches the scheme check. A plan with no scheme falls
            // through to the prompt at the end.
            if (activeView is ViewPlan && activeView.ViewType == ViewType.AreaPlan)
            {
                ViewPlan viewPlan = activeView as ViewPlan;
                if (viewPlan.AreaScheme != null)
                {
                    if (viewPlan.AreaScheme.IsGrossBuildingArea)
                    {
                        MessageBox.Show(Localization.GetString("messagePleaseSelectAreaPlanView"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            MessageBox.Show(Localization.GetString("messagePleaseSelectAreaPlanView"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>
        /// Keeps only the Room elements of the current selection and drops walls, areas and any
        /// other selected elements. An empty result makes buttonOK_Click fall back to every room on
        /// the view's level.
        /// </summary>
        public List<Room> GetSelectedRooms()
        {
            List<Room> list = new List<Room>();
            List<Element> selectionElements = SelectionUtils.GetSelectionElements(uiApp.ActiveUIDocument);
            foreach (Element active in selectionElements)
            {
                if (active is Room)
                {
                    list.Add(active as Room);
                }
            }
            return list;
        }

        /// <summary>
        /// Collects rooms from the whole document on the level that generated the active view, not
        /// only the rooms visible in it. A view without a generating level yields an empty list.
        /// </summary>
        public virtual List<Room> GetAllRoomsInActiveView()
        {
            View activeView = uiApp.ActiveUIDocument.ActiveView;
            List<Room> list = new List<Room>();
            if (activeView.GenLevel != null)
            {
                ElementLevelFilter elementLevelFilter = new ElementLevelFilter(activeView.GenLevel.Id);
                // RoomFilter is combined with the level filter, and Cast<Room> relies on
                // RoomFilter passing only rooms.
                list = new FilteredElementCollector(uiApp.ActiveUIDocument.Document).WherePasses(new RoomFilter()).WherePasses(elementLevelFilter).ToElements().Cast<Room>().ToList();
            }
            return list;
        }

        public virtual void buttonOK_Click(object sender, EventArgs e)
        {
            // Grid edits are copied into activeParameterSet first. Values the user has not saved
            // are therefore used for this run, without being written to the preset file.
            RefreshActiveParameterSet(dgData.DataSource as DataTable);
            List<Room> list = new List<Room>();
            if (IsAreaPlanAndNotGross())
            {
                // An explicit room selection wins. All rooms on the view's level are used only
                // when the selection holds no rooms.
                list = GetSelectedRooms();
                if (list.Count == 0)
                {
                    list = GetAllRoomsInActiveView();
                }
                if (list.Count > 0)
                {
                    // AreaCreationManager.uiApp is static, so it is assigned on every run before
                    // the manager is created.
                    AreaCreationManager.uiApp = uiApp;
                    AreaCreationManager areaCreationManager = new AreaCreationManager();
                    // elementSet is passed to CreateAreas, and its Size after the call is reported
                    // as the number of inserted areas.
                    ElementSet elementSet = new ElementSet();
                    areaCreationManager.CreateAreas(list, activeParameterSet, elementSet, true);
                    MessageBox.Show(string.Format(Localization.GetString("messageInsertedAreas"), elementSet.Size.ToString()), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // Reached when neither the selection nor the view's level yields a room.
                    MessageBox.Show(Localization.GetString("messageNoRoomsInView"), AppDomainUtils.ConfigAppDomain.GetComponentName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        public virtual void AreasInsertConfigurationForm_Load(object sender, EventArgs e)
        {
            // Restores the bounds remembered from the last closed instance before the form is
            // shown.
            SetPosition();
            // Reads the user's preset file. The two null-or-empty checks below give a three-step
            // fallback. First comes the user file. Next, for an English package only, the shipped
            // file under the component's program data folder in Default Configurations, which is
            // copied into the user file. Last come the built-in presets written by
            // InitializeDefaultConfiguration.
            RulesParametrsSerializationInfo rulesParametrsSerializationInfo = (RulesParametrsSerializationInfo)AppDomainUtils.ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), PreselectedRulesXML.xmlFileName, true);
            // A user file whose presets were all deleted counts as no file.
            if (rulesParametrsSerializationInfo == null || rulesParametrsSerializationInfo.rules.Count == 0)
            {
                // Any failure while reading or copying the shipped file is swallowed and treated
                // as no file, so the built-in presets are used instead. Other languages skip this
                // step and go straight to the built-in presets.
                try
                {
                    if (CurrentComponent.InstalledComponent.Package.Language == "en")
                    {
                        string path = Path.Combine(CurrentComponent.ProgramDataFolder, "Default Configurations", PreselectedRulesXML.xmlFileName);
                        rulesParametrsSerializationInfo = (RulesParametrsSerializationInfo)AppDomainUtils.ApplicationData.DeserializeXmlFromPath(typeof(RulesParametrsSerializationInfo), path, false);
                        AppDomainUtils.ApplicationData.SerializeXml(rulesParametrsSerializationInfo, PreselectedRulesXML.xmlFileName);
                    }
                }
                catch
                {
                    rulesParametrsSerializationInfo = null;
                }
            }
            if (rulesParametrsSerializationInfo == null || rulesParametrsSerializationInfo.rules.Count == 0)
            {
                // Writes the Gross, Usable and Net presets to the user file, then rereads the file
                // so these presets come from it as they do in the other paths.
                InitializeDefaultConfiguration();
                rulesParametrsSerializationInfo = (RulesParametrsSerializationInfo)AppDomainUtils.ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), PreselectedRulesXML.xmlFileName, true);
            }
            if (rulesParametrsSerializationInfo != null)
            {
                // The preset named by defaultRuleName, or the first one when it names none.
                RulesPaerametersSerializationEntity defaultConfiguration = GetDefaultConfiguration(rulesParametrsSerializationInfo);
                // Must run before SetGridMultilanguage, which renames the Caption and Value column
                // headers that exist only after the grid is bound.
                SetActiveConfiguration(defaultConfiguration);
                SetGridMultilanguage();
                // Assigned after SetActiveConfiguration, which sorts this preset's key values in
                // place, so the active set carries the sorted lists.
                activeParameterSet = defaultConfiguration.rulesParameters;
                // Lists all preset names and selects the default one. A selection change there
                // reloads that preset through dimensionPresetComboBox_SelectedIndexChanged.
                RefreshComboBoxItems(rulesParametrsSerializationInfo, defaultConfiguration.name);
            }
            // Validation is subscribed here, after the grid has been filled, and not in the
            // designer with the other grid events.
            dgData.CellValidating += dgData_CellValidating;
            this.Refresh();
        }

        /// <summary>
        /// Checks only column 4 of rows 1 and 3, which are the numeric rows in the built-in preset
        /// layout. A negative or unparsable value gets a red background and a message from the
        /// validator, and is then replaced by 0. Example: with "-5" in row 1, ValidateMIWT returns
        /// true, the parse gives -5 &lt; 0, and the cell becomes 0. With "abc", ValidateMIWT
        /// returns false and the cell becomes 0 directly.
        /// </summary>
        public virtual void dgData_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex == 1 && e.ColumnIndex == 4)
            {
                bool num = ValidateMIWT(e);
                try
                {
                    if (num)
                    {
                        // The value is parsed again because the validator also returns true for
                        // negative numbers. Only this parse tells a negative number from a valid
                        // one.
                        if (double.Parse(dgData[e.ColumnIndex, e.RowIndex].Value as string) < 0.0)
                        {
                            dgData[e.ColumnIndex, e.RowIndex].Value = 0;
                        }
                    }
                    else
                    {
                        dgData[e.ColumnIndex, e.RowIndex].Value = 0;
                    }
                }
                catch (Exception)
                {
                    return;
                }
                dgData.Refresh();
            }
            else
            {
                // Every other cell falls through unchecked, including row 0's choice list and row
                // 2's checkbox.
                if (e.RowIndex != 3 || e.ColumnIndex != 4)
                {
                    return;
                }
                // Handled the same way as row 1, but through ValidateMOV, whose validating
                // overload turns a grey cell white.
                bool num2 = ValidateMOV(e);
                try
                {
                    if (num2)
                    {
                        if (double.Parse(dgData[e.ColumnIndex, e.RowIndex].Value as string) < 0.0)
                        {
                            dgData[e.ColumnIndex, e.RowIndex].Value = 0;
                        }
                    }
                    else
                    {
                        dgData[e.ColumnIndex, e.RowIndex].Value = 0;
                    }
                }
                catch (Exception)
                {
                    return;
                }
                dgData.Refresh();
            }
        }

        /// <summary>
        /// Функция загрузки конфигурации по умолчанию в таблицу
        /// </summary>
        public void SetActiveConfiguration(RulesPaerametersSerializationEntity defaultConfiguration)
        {
            // The loop below pairs grid row i with RuleParameters[i]. The table from ToDataTable
            // must therefore keep parameter order and have at least as many rows as there are
            // parameters.
            DataTable settings = defaultConfiguration.rulesParameters.ToDataTable();
            dgData.DataSource = settings;
            // Only Caption and Value stay visible, and only Value is editable. The hidden Id and
            // Name columns are still read by RefreshActiveParameterSet.
            dgData.Columns["Id"].Visible = false;
            dgData.Columns["Id"].ReadOnly = true;
            dgData.Columns["Name"].Visible = false;
            dgData.Columns["Name"].ReadOnly = true;
            dgData.Columns["RuleParameter"].Visible = false;
            dgData.Columns["RuleParameter"].ReadOnly = true;
            dgData.Columns["Caption"].ReadOnly = true;
            dgData.Columns["Caption"].Width = 250;
            dgData.Columns["Value"].ReadOnly = false;
            dgData.Columns["Value"].Width = 125;
            // An empty table skips this step. SelectFirstCell moves the current cell again at the
            // end.
            if (dgData.Rows.Count > 0)
            {
                dgData.CurrentCell = dgData.Rows[0].Cells["Value"];
            }
            // Replaces the plain Value cell with the editor each parameter type needs: a checkbox
            // for bool, or the cell SetDataSource returns for a parameter with key values.
            // DataType must already be set, which GetDefaultConfiguration and GetConfiguration do
            // from DataTypeString. A null DataType makes the Equals call throw.
            for (int i = 0; i <= defaultConfiguration.rulesParameters.RuleParameters.Count - 1; ++i)
            {
                if (defaultConfiguration.rulesParameters.RuleParameters[i].DataType.Equals(typeof(bool)))
                {
                    dgData.Rows[i].Cells["Value"] = new DataGridViewCheckBoxCell();
                }
                else if (defaultConfiguration.rulesParameters.RuleParameters[i].KeyValues != null && defaultConfiguration.rulesParameters.RuleParameters[i].KeyValues.Count > 0)
                {
                    // Sorts the key values by Key with the given comparer and writes the sorted
                    // list back onto the preset object itself. The new order is therefore stored
                    // if that preset is saved later.
                    IComparer<string> comparer = new AlphanumComparatorIvariantCultureInfo<string>();
                    defaultConfiguration.rulesParameters.RuleParameters[i].KeyValues = defaultConfiguration.rulesParameters.RuleParameters[i].KeyValues.OrderBy((KeyValue x) => x.Key, comparer).ToList();
                    DataGridViewCell data = dgData.Rows[i].Cells["Value"];
                    // SetDataSource takes the cell by ref, and whatever cell it hands back is put
                    // into the row in place of the old one.
                    defaultConfiguration.rulesParameters.RuleParameters[i].SetDataSource(ref data);
                    dgData.Rows[i].Cells["Value"] = data;
                    dgData.Refresh();
                }
            }
            // Applies the row 1 and row 2 locking rules to the freshly loaded values before a cell
            // is selected.
            DisableFields();
            SelectFirstCell();
        }

        /// <summary>
        /// Makes column 4 of row 1 the current cell. The guard only requires two rows and two
        /// columns.
        /// </summary>
        private void SelectFirstCell()
        {
            if (dgData.RowCount > 1 && dgData.ColumnCount > 1)
            {
                dgData.CurrentCell = dgData[4, 1];
            }
        }

        /// <summary>
        /// Applies on load the row 1 and row 2 rules that dgData_CellValueChanged applies on edit;
        /// row 3 is not checked here. A checked row 2 greys row 1, and a nonzero row 1 unchecks,
        /// locks and greys row 2. Example: Usable Area loads row 1 = "300", so row 2 becomes false
        /// and read-only. Gross Area loads 0 and true, so row 1 turns grey and row 2 stays
        /// editable.
        /// </summary>
        public virtual void DisableFields()
        {
            try
            {
                var d = Convert.ToBoolean((dgData[4, 2] as DataGridViewCheckBoxCell).Value);
                if (d)
                {
                    dgData[4, 1].Style.BackColor = Color.LightGray;
                }
                else
                {
                    dgData[4, 1].Style.BackColor = Color.White;
                }
                // Row 1's Value is read as a string. A value of any other type makes 'as' yield
                // null, the parse throw and the method return early without a refresh. The same
                // happens when row 2 is not a checkbox cell.
                if (double.Parse(dgData[4, 1].Value as string) != 0.0)
                {
                    dgData[4, 2].Value = false;
                    dgData[4, 2].ReadOnly = true;
                    dgData[4, 2].Style.BackColor = Color.LightGray;
                }
                else
                {
                    dgData[4, 2].ReadOnly = false;
                    dgData[4, 2].Style.BackColor = Color.White;
                }
            }
            catch (Exception)
            {
                return;
            }
            dgData.Refresh();
        }
        
        public static RulesPaerametersSerializationEntity GetDefaultConfiguration(RulesParametrsSerializationInfo ds)
        {
            // Picks the first preset whose name equals defaultRuleName exactly; the comparison is
            // case-sensitive. When none matches, the first preset is taken; null only when there
            // are none.
            foreach (RulesPaerametersSerializationEntity item in ds.rules)
            {
                if (item.name == ds.defaultRuleName || !ds.rules.Any(x => x.name == ds.defaultRuleName))
                {
                    foreach (RuleParameter item2 in item.rulesParameters.RuleParameters)
                    {
                        // DataType is rebuilt from DataTypeString on the returned preset because
                        // SetActiveConfiguration compares DataType. Type.GetType yields null for a
                        // type name it cannot resolve.
                        item2.DataType = Type.GetType(item2.DataTypeString);
                    }
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Re-Инициализация стандартных настроек
        /// </summary>
        public static void InitializeDefaultConfiguration()
        {
            // Builds the three built-in presets in the order Gross, Usable, Net. Gross is first
            // and is also named as the default.
            RuleParameterSet ruleParameterSet = InitializeDefaultSettingsGrossArea();
            RuleParameterSet ruleParameterSet2 = InitializeDefaultSettingsUsableArea();
            RuleParameterSet ruleParameterSet3 = InitializeDefaultSettingsNetArea();
            RulesParametrsSerializationInfo rulesParametrsSerializationInfo = new RulesParametrsSerializationInfo();
            RulesPaerametersSerializationEntity rulesPaerametersSerializationEntity = new RulesPaerametersSerializationEntity();
            rulesPaerametersSerializationEntity.rulesParameters = ruleParameterSet;
            rulesPaerametersSerializationEntity.name = Localization.GetString("labelGrossArea", "Gross Area");
            rulesParametrsSerializationInfo.rules.Add(rulesPaerametersSerializationEntity);
            // Uses the same localized string as the Gross preset's name, so the exact,
            // case-sensitive match in GetDefaultConfiguration finds it.
            rulesParametrsSerializationInfo.defaultRuleName = Localization.GetString("labelGrossArea", "Gross Area");
            rulesPaerametersSerializationEntity = new RulesPaerametersSerializationEntity();
            rulesPaerametersSerializationEntity.rulesParameters = ruleParameterSet2;
            rulesPaerametersSerializationEntity.name = Localization.GetString("labelUsableArea", "Usable Area");
            rulesParametrsSerializationInfo.rules.Add(rulesPaerametersSerializationEntity);
            rulesPaerametersSerializationEntity = new RulesPaerametersSerializationEntity();
            rulesPaerametersSerializationEntity.rulesParameters = ruleParameterSet3;
            rulesPaerametersSerializationEntity.name = Localization.GetString("labelNetArea", "Net Area");
            rulesParametrsSerializationInfo.rules.Add(rulesPaerametersSerializationEntity);
            // Replaces the whole user file with these three presets.
            AppDomainUtils.ApplicationData.SerializeXml(rulesParametrsSerializationInfo, PreselectedRulesXML.xmlFileName);
        }

        /// <summary>
        /// Инициализация стандартных настроек для чистой площади
        /// </summary>
        private static RuleParameterSet InitializeDefaultSettingsNetArea()
        {
            RuleParameter ruleParameter = new RuleParameter();
            RuleParameterSet ruleParameterSet = new RuleParameterSet
            {
                CaptionWidth = 160,
                RuleParameters = new List<RuleParameter>()
            };

            // The order in which parameters are added fixes the grid rows that the handlers
            // hard-code: 0 is the external wall choice, 1 the maximum interior wall thickness, 2
            // the interior wall centerline checkbox and 3 the minimum opening width. The same
            // order is used in all three built-in presets.
            RuleParameter ruleParameter2 = new RuleParameter();
            ruleParameter2.Id = ExternalWallRuleId;
            ruleParameter2.Caption = Localization.GetString("labelExternalWall");
            // Stores the key, not the label. The three keys get localized labels for the choice
            // list. Net Area uses IF, thickness 0, centerline off and minimum opening 1500.
            ruleParameter2.ValueString = "IF";
            ruleParameter2.SetDataType(typeof(string));
            ruleParameter2.AddKeyValue("EF", Localization.GetString("labelExteriorFace"));
            ruleParameter2.AddKeyValue("WC", Localization.GetString("labelWallCenterline"));
            ruleParameter2.AddKeyValue("IF", Localization.GetString("labelInteriorFace"));
                ruleParameterSet.RuleParameters.Add(ruleParameter2);

            RuleParameter ruleParameter3 = new RuleParameter();
            ruleParameter3.Id = MaximumInteriorWallThicknessRuleId;
            ruleParameter3.Caption = Localization.GetString("labelMaximumInteriorWallThickness");
            // Numbers are kept as strings formatted in the current culture, and the grid handlers
            // read them back with double.Parse in that same culture.
            ruleParameter3.ValueString = Convert.ToString(Convert.ToDouble(0));
            ruleParameter3.SetDataType(typeof(double));
            ruleParameterSet.RuleParameters.Add(ruleParameter3);

            RuleParameter ruleParameter4 = new RuleParameter();
            ruleParameter4.Id = InteriorWallCenterlineRuleId;
            ruleParameter4.Caption = Localization.GetString("labelInteriorWallCenterline");
            // Stored as the text form of a bool, which the grid shows through a checkbox cell
            // because DataType is bool.
            ruleParameter4.ValueString = Convert.ToString(false);
            ruleParameter4.SetDataType(typeof(bool));
            ruleParameterSet.RuleParameters.Add(ruleParameter4);

            RuleParameter ruleParameter5 = new RuleParameter();
            ruleParameter5.Id = MinimumOpeningWidthRuleId;
            ruleParameter5.Caption = Localization.GetString("labelMinimumOpeningWidth");
            ruleParameter5.ValueString = Convert.ToString(Convert.ToDouble(1500));
            ruleParameter5.SetDataType(typeof(double));
            ruleParameterSet.RuleParameters.Add(ruleParameter5);


            return ruleParameterSet;
        }

        /// <summary>
        /// Инициализация стандартных настроек для полезной площади
        /// </summary>
        private static RuleParameterSet InitializeDefaultSettingsUsableArea()
        {
            RuleParameter ruleParameter = new RuleParameter();
            RuleParameterSet ruleParameterSet = new RuleParameterSet
            {
                CaptionWidth = 160,
                RuleParameters = new List<RuleParameter>()
            };

            RuleParameter ruleParameter2 = new RuleParameter();
            ruleParameter2.Id = ExternalWallRuleId;
            ruleParameter2.Caption = Localization.GetString("labelExternalWall");
            ruleParameter2.ValueString = "IF";
            ruleParameter2.SetDataType(typeof(string));
            ruleParameter2.AddKeyValue("EF", Localization.GetString("labelExteriorFace"));
            ruleParameter2.AddKeyValue("WC", Localization.GetString("labelWallCenterline"));
            ruleParameter2.AddKeyValue("IF", Localization.GetString("labelInteriorFace"));
            ruleParameterSet.RuleParameters.Add(ruleParameter2);

            RuleParameter ruleParameter3 = new RuleParameter();
            ruleParameter3.Id = MaximumInteriorWallThicknessRuleId;
            ruleParameter3.Caption = Localization.GetString("labelMaximumInteriorWallThickness");
            // Usable Area differs from Net Area only here, with 300 in place of 0. By the row
            // rules, a nonzero thickness forces the row 2 checkbox off, which matches its false
            // default below.
            ruleParameter3.ValueString = Convert.ToString(Convert.ToDouble(300));
            ruleParameter3.SetDataType(typeof(double));
            ruleParameterSet.RuleParameters.Add(ruleParameter3);

            RuleParameter ruleParameter4 = new RuleParameter();
            ruleParameter4.Id = InteriorWallCenterlineRuleId;
            ruleParameter4.Caption = Localization.GetString("labelInteriorWallCenterline");
            ruleParameter4.ValueString = Convert.ToString(false);
            ruleParameter4.SetDataType(typeof(bool));
            ruleParameterSet.RuleParameters.Add(ruleParameter4);

            RuleParameter ruleParameter5 = new RuleParameter();
            ruleParameter5.Id = MinimumOpeningWidthRuleId;
            ruleParameter5.Caption = Localization.GetString("labelMinimumOpeningWidth");
            ruleParameter5.ValueString = Convert.ToString(Convert.ToDouble(1500));
            ruleParameter5.SetDataType(typeof(double));
            ruleParameterSet.RuleParameters.Add(ruleParameter5);


            return ruleParameterSet;
        }

        /// <summary>
        /// Инициализация стандартных настроек для брутадо
        /// </summary>
        private static RuleParameterSet InitializeDefaultSettingsGrossArea()
        {
            RuleParameter ruleParameter = new RuleParameter();
            RuleParameterSet ruleParameterSet = new RuleParameterSet
            {
                CaptionWidth = 160,
                RuleParameters = new List<RuleParameter>()
            };

            RuleParameter ruleParameter2 = new RuleParameter();
            ruleParameter2.Id = ExternalWallRuleId;
            ruleParameter2.Caption = Localization.GetString("labelExternalWall");
            // Gross Area uses EF, thickness 0, centerline on and minimum opening 0. Both numbers
            // are 0 because editing either one to a nonzero value would uncheck and lock the
            // checkbox that is on here.
            ruleParameter2.ValueString = "EF";
            ruleParameter2.SetDataType(typeof(string));
            ruleParameter2.AddKeyValue("EF", Localization.GetString("labelExteriorFace"));
            ruleParameter2.AddKeyValue("WC", Localization.GetString("labelWallCenterline"));
            ruleParameter2.AddKeyValue("IF", Localization.GetString("labelInteriorFace"));
            ruleParameterSet.RuleParameters.Add(ruleParameter2);

            RuleParameter ruleParameter3 = new RuleParameter();
            ruleParameter3.Id = MaximumInteriorWallThicknessRuleId;
            ruleParameter3.Caption = Localization.GetString("labelMaximumInteriorWallThickness");
            ruleParameter3.ValueString = Convert.ToString(Convert.ToDouble(0));
            ruleParameter3.SetDataType(typeof(double));
            ruleParameterSet.RuleParameters.Add(ruleParameter3);

            RuleParameter ruleParameter4 = new RuleParameter();
            ruleParameter4.Id = InteriorWallCenterlineRuleId;
            ruleParameter4.Caption = Localization.GetString("labelInteriorWallCenterline");
            ruleParameter4.ValueString = Convert.ToString(true);
            ruleParameter4.SetDataType(typeof(bool));
            ruleParameterSet.RuleParameters.Add(ruleParameter4);

            RuleParameter ruleParameter5 = new RuleParameter();
            ruleParameter5.Id = MinimumOpeningWidthRuleId;
            ruleParameter5.Caption = Localization.GetString("labelMinimumOpeningWidth");
            ruleParameter5.ValueString = Convert.ToString(Convert.ToDouble(0));
            ruleParameter5.SetDataType(typeof(double));
            ruleParameterSet.RuleParameters.Add(ruleParameter5);


            return ruleParameterSet;
        }

        /// <summary>
        /// Copies each Value cell back into the ValueString of the matching parameter in
        /// activeParameterSet. Rows are matched by Name, or by Id when every row's Name is null. A
        /// parameter is updated only when exactly one row matches, so a missing or duplicated row
        /// leaves it unchanged. Example: with 4 rows all lacking a Name, dtNameNull.Count 4 equals
        /// Rows.Count 4, so the Id filter is used. Any exception, including a null table, is
        /// swallowed.
        /// </summary>
        public void RefreshActiveParameterSet(DataTable oDataTable)
        {
            try
            {
                if (oDataTable.Rows.Count == 0)
                {
                    return;
                }
                String strIdOrNameField = "Name";
                var dtNameNull = new DataView(oDataTable, "Name is NULL", "", DataViewRowState.CurrentRows);
                if (dtNameNull.Count == oDataTable.Rows.Count)
                {
                    strIdOrNameField = "Id";
                }
                DataView dtkeyValue = null;
                foreach (RuleParameter item in activeParameterSet.RuleParameters)
                {
                    dtkeyValue = null;
                    if (strIdOrNameField == "Id")
                    {
                        dtkeyValue = new DataView(oDataTable, "[Id]=" + Convert.ToInt32(item.Id).ToString(), "", DataViewRowState.CurrentRows);
                    }
                    else if (strIdOrNameField == "Name")
                    { 
                        // Single quotes are doubled so the name stays a valid filter literal. A
                        // null Name is looked up as the empty string.
                        dtkeyValue = new DataView(oDataTable, "[Name]='" + (item.Name ?? "").Replace("'", "''") + "'", "", DataViewRowState.CurrentRows);
                    }
                    if (dtkeyValue != null && dtkeyValue.Count == 1)
                    {
                        // ToString turns a checkbox's bool into "True" or "False", leaves text as
                        // entered and turns DBNull into an empty string.
                        item.ValueString = dtkeyValue[0]["Value"].ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Must run after the grid is bound. The localized header texts replace the raw column
        /// names.
        /// </summary>
        public void SetGridMultilanguage()
        {
            dgData.Columns["Caption"].HeaderText = Localization.GetString("labelParameter");
            dgData.Columns["Value"].HeaderText = Localization.GetString("labelValue");
        }

        public void SetPosition()
        {
            if (locationX != 0)
            {
                base.Location = new Point(locationX, locationY);
                // The size is restored too, so a resized form reopens at the same size.
                base.Size = new Size(formWidth, formHeight);
            }
        }

        /// <summary>
        /// Keeps the linked rows consistent after a committed edit. In rows 1 and 3, a nonzero
        /// number unchecks, locks and greys the row 2 checkbox, zero unlocks it, and unparsable
        /// input is reset to 0 with row 2 unlocked. In row 2, checking the box sets row 1 to 0 and
        /// locks and greys it; unchecking unlocks it. Example: typing 250 in row 3 turns row 2 off
        /// and makes it read-only, and typing 0 there makes it editable again.
        /// </summary>
        public virtual void dgData_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == 1)
            {
                bool num = ValidateMIWT(e);
                try
                {
                    if (num)
                    {
                        // ValidateMIWT also returns true for negative numbers after painting the
                        // cell red. A value such as -2 therefore still counts as nonzero here and
                        // locks row 2.
                        if (double.Parse(dgData[e.ColumnIndex, e.RowIndex].Value as string) != 0.0)
                        {
                            dgData[e.ColumnIndex, 2].Value = false;
                            dgData[e.ColumnIndex, 2].ReadOnly = true;
                            dgData[e.ColumnIndex, 2].Style.BackColor = Color.LightGray;
                        }
                        else
                        {
                            dgData[e.ColumnIndex, 2].ReadOnly = false;
                            dgData[e.ColumnIndex, 2].Style.BackColor = Color.White;
                        }
                    }
                    else
                    {
                        // Unparsable input: the cell is made editable, painted white over the
                        // validator's red and set to 0, and the checkbox in row 2 becomes usable
                        // again.
                        dgData[e.ColumnIndex, e.RowIndex].ReadOnly = false;
                        dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.White;
                        dgData[e.ColumnIndex, e.RowIndex].Value = 0;
                        dgData[e.ColumnIndex, 2].ReadOnly = false;
                        dgData[e.ColumnIndex, 2].Style.BackColor = Color.White;
                    }
                }
                catch (Exception)
                {
                    return;
                }
                dgData.Refresh();
            }
            else if (e.RowIndex == 3)
            {
                bool num2 = ValidateMOV(e);
                try
                {
                    if (num2)
                    {
                        if (double.Parse(dgData[e.ColumnIndex, e.RowIndex].Value as string) != 0.0)
                        {
                            dgData[e.ColumnIndex, 2].Value = false;
                            dgData[e.ColumnIndex, 2].ReadOnly = true;
                            dgData[e.ColumnIndex, 2].Style.BackColor = Color.LightGray;
                        }
                        else
                        {
                            dgData[e.ColumnIndex, 2].ReadOnly = false;
                            dgData[e.ColumnIndex, 2].Style.BackColor = Color.White;
                        }
                    }
                    else
                    {
                        dgData[e.ColumnIndex, e.RowIndex].ReadOnly = false;
                        dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.White;
                        dgData[e.ColumnIndex, e.RowIndex].Value = 0;
                        dgData[e.ColumnIndex, 2].ReadOnly = false;
                        dgData[e.ColumnIndex, 2].Style.BackColor = Color.White;
                    }
                }
                catch (Exception)
                {
                    return;
                }
                dgData.Refresh();
            }
            else
            {
                // Any other row, including header index -1, is ignored.
                if (e.RowIndex != 2)
                {
                    return;
                }
                // Two separate style objects are used. Assigning one replaces the cell's whole
                // style, not only its background colour.
                DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
                dataGridViewCellStyle.BackColor = Color.LightGray;
                DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
                dataGridViewCellStyle2.BackColor = Color.White;
                bool flag;
                try
                {
                    // The row 2 cell must be a checkbox cell. Otherwise 'as' gives null and the
                    // handler returns without changing anything.
                    flag = Convert.ToBoolean((dgData[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell).Value);
                }
                catch (Exception)
                {
                    return;
                }
                // Checking row 2 zeroes and locks row 1. Row 3 keeps its value.
                if (flag)
                {
                    dgData[e.ColumnIndex, 1].Value = 0;
                    dgData[e.ColumnIndex, 1].ReadOnly = true;
                    dgData[e.ColumnIndex, 1].Style = dataGridViewCellStyle;
                }
                else
                {
                    dgData[e.ColumnIndex, 1].ReadOnly = false;
                    dgData[e.ColumnIndex, 1].Style = dataGridViewCellStyle2;
                }
            }
        }

        /// <summary>
        /// Returns true for any number that parses, and false only when parsing fails: text, an
        /// empty value, or a Value that is not a string. A negative number is still painted red and
        /// gets the positive-number message before true is returned, so the caller must compare the
        /// value with 0 itself. A non-negative cell turns white unless it is light grey, so a
        /// locked cell keeps its grey.
        /// </summary>
        public virtual bool ValidateMOV(DataGridViewCellEventArgs e)
        {
            bool result = false;
            try
            {
                if (double.Parse(dgData[e.ColumnIndex, e.RowIndex].Value as string) < 0.0)
                {
                    dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.Red;
                    result = true;
                }
                else
                {
                    if (dgData[e.ColumnIndex, e.RowIndex].Style.BackColor != Color.LightGray)
                    {
                        dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.White;
                    }
                    return true;
                }
            }
            catch (Exception)
            {
            }
            // Reached for a negative number, where result is true, and for a parse failure, where
            // result is false. Both show the message.
            dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.Red;
            string text = Localization.GetString("messageEnterPositiveNumber");
            string componentName = AppDomainUtils.ConfigAppDomain.GetComponentName();
            MessageBox.Show(text, componentName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            if (result)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the same results as the other overload, except that a non-negative value always
        /// turns the cell white, whether it was grey or not.
        /// </summary>
        public virtual bool ValidateMOV(DataGridViewCellValidatingEventArgs e)
        {
            bool result = false;
            try
            {
                if (double.Parse(dgData[e.ColumnIndex, e.RowIndex].Value as string) < 0.0)
                {
                    dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.Red;
                    result = true;
                }
                else
                {
                    dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.White;
                    return true;
                }
            }
            catch (Exception)
            {
            }
            dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.Red;
            string text = Localization.GetString("messageEnterPositiveNumber");
            string componentName = AppDomainUtils.ConfigAppDomain.GetComponentName();
            MessageBox.Show(text, componentName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            if (result)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same contract as ValidateMOV. This overload turns a non-negative value white even on a
        /// greyed cell.
        /// </summary>
        private bool ValidateMIWT(DataGridViewCellEventArgs e)
        {
            bool result = false;
            try
            {
                if (double.Parse(dgData[e.ColumnIndex, e.RowIndex].Value as string) < 0.0)
                {
                    dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.Red;
                    result = true;
                }
                else
                {
                    dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.White;
                    return true;
                }
            }
            catch (Exception)
            {
            }
            dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.Red;
            string text = Localization.GetString("messageEnterPositiveNumber");
            string componentName = AppDomainUtils.ConfigAppDomain.GetComponentName();
            MessageBox.Show(text, componentName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            if (result)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same contract. Like ValidateMOV's DataGridViewCellEventArgs overload, this one keeps a
        /// light-grey background on a valid value.
        /// </summary>
        private bool ValidateMIWT(DataGridViewCellValidatingEventArgs e)
        {
            bool result = false;
            try
            {
                if (double.Parse(dgData[e.ColumnIndex, e.RowIndex].Value as string) < 0.0)
                {
                    dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.Red;
                    result = true;
                }
                else
                {
                    if (dgData[e.ColumnIndex, e.RowIndex].Style.BackColor != Color.LightGray)
                    {
                        dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.White; 
                    }
                    return true;
                }
            }
            catch (Exception)
            {
            }
            dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = Color.Red;
            string text = Localization.GetString("messageEnterPositiveNumber");
            string componentName = AppDomainUtils.ConfigAppDomain.GetComponentName();
            MessageBox.Show(text, componentName, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            if (result)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Wired to the Close button, which also carries DialogResult.Cancel. Closing runs
        /// FormClosing, which stores the selected preset as the default.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Runs for each column the data binding creates, so a header click never reorders rows.
        /// The handlers depend on fixed row indices.
        /// </summary>
        private void dgData_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        /// <summary>
        /// A checkbox edit stays pending until the cell is left. Ending the edit at once for row 2
        /// commits it, so CellValueChanged updates row 1 on each click. The row is taken from the
        /// first selected cell.
        /// </summary>
        public virtual void dgData_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            var currentCell = sender as DataGridView;
            if (currentCell != null)
            {
                if (currentCell.SelectedCells.Count != 0)
                {
                    var currentRow = currentCell.SelectedCells[0].RowIndex;
                    if (currentRow == 2)
                    {
                        dgData.EndEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Stores the grid as a new preset under a name the user chooses. A cancelled prompt
        /// returns "" and stops here. Names are compared against the file exactly and
        /// case-sensitively, and a duplicate shows a warning and writes nothing. When the file
        /// cannot be read, a new file holding only this preset is written, with no defaultRuleName
        /// set.
        /// </summary>
        public virtual void buttonSaveAs_Click(object sender, EventArgs e)
        {
            string text = GetPressetName();
            if ("" == text)
            {
                return;
            }
            // A renamed copy is used, so the bound table itself is untouched. AcceptChanges marks
            // all copied rows as unchanged.
            DataTable dtt = ((DataTable)dgData.DataSource).Copy();
            dtt.TableName = text;
            dtt.AcceptChanges();
            RulesParametrsSerializationInfo rulesParametrsSerializationInfo = (RulesParametrsSerializationInfo)AppDomainUtils.ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), PreselectedRulesXML.xmlFileName, true);
            if (rulesParametrsSerializationInfo != null)
            {
                if (!rulesParametrsSerializationInfo.rules.Any((RulesPaerametersSerializationEntity x) => x.name == dtt.TableName))
                {
                    // activeParameterSet is refreshed from the copy and then stored under the new
                    // name.
                    activeParameterSet.Refresh(dtt);
                    RulesPaerametersSerializationEntity rulesPaerametersSerializationEntity = new RulesPaerametersSerializationEntity();
                    rulesPaerametersSerializationEntity.name = text;
                    rulesPaerametersSerializationEntity.rulesParameters = activeParameterSet;
                    rulesParametrsSerializationInfo.rules.Add(rulesPaerametersSerializationEntity);
                    AppDomainUtils.ApplicationData.SerializeXml(rulesParametrsSerializationInfo, PreselectedRulesXML.xmlFileName);
                }
                else
                {
                    string text2 = Localization.GetString("messagePreselectedSettingExists");
                    string componentName = AppDomainUtils.ConfigAppDomain.GetComponentName();
                    MessageBox.Show(text2, componentName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            else
            {
                rulesParametrsSerializationInfo = new RulesParametrsSerializationInfo();
                activeParameterSet.Refresh(dtt);
                RulesPaerametersSerializationEntity rulesPaerametersSerializationEntity2 = new RulesPaerametersSerializationEntity();
                rulesPaerametersSerializationEntity2.name = text;
                rulesPaerametersSerializationEntity2.rulesParameters = activeParameterSet;
                rulesParametrsSerializationInfo.rules.Add(rulesPaerametersSerializationEntity2);
                AppDomainUtils.ApplicationData.SerializeXml(rulesParametrsSerializationInfo, PreselectedRulesXML.xmlFileName);
            }
            // Rereads the file and loads its default preset into the grid, then selects the new
            // name in the combo box. A selection change there reloads the grid with the newly
            // saved preset.
            RulesParametrsSerializationInfo rulesParametrsSerializationInfo2 = (RulesParametrsSerializationInfo)AppDomainUtils.ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), PreselectedRulesXML.xmlFileName, true);
            if (rulesParametrsSerializationInfo2 != null)
            {
                SetActiveConfiguration(GetDefaultConfiguration(rulesParametrsSerializationInfo2));
                RefreshComboBoxItems(rulesParametrsSerializationInfo2, text);
            }
            // Deleting the last preset disables Rename and Delete. Saving a preset makes them
            // usable again.
            buttonRename.Enabled = true;
            buttonDelete.Enabled = true;
            buttonDefault.Enabled = true;
        }

        /// <summary>
        /// Replaces the list with all preset names sorted by the default string comparer, then
        /// selects configurationName. Duplicate names in the file would appear twice. A selection
        /// change made here raises SelectedIndexChanged, which reloads that preset into the grid.
        /// </summary>
        public virtual void RefreshComboBoxItems(RulesParametrsSerializationInfo allRules, string configurationName)
        {
            IList<string> list = new List<string>();
            foreach (RulesPaerametersSerializationEntity rule in allRules.rules)
            {
                list.Add(rule.name);
            }
            list = list.OrderBy((string x) => x).ToList();
            dimensionPresetComboBox.DataSource = list;
            dimensionPresetComboBox.SelectedText = configurationName;
            dimensionPresetComboBox.SelectedItem = configurationName;
        }

        /// <summary>
        /// Shows a modal name prompt and returns the entered text only on OK. Any other result
        /// returns "", which both callers treat as cancel.
        /// </summary>
        public string GetPressetName()
        {
            FormGetValue formGetValue = new FormGetValue(Localization.GetString("FormCaptionEnterName"), typeof(string), Localization.GetString("labelEnterConfigurationName", "Enter Configuration name"));
            formGetValue.ShowDialog();
            if (formGetValue.DialogResult == DialogResult.OK)
            {
                return formGetValue.ReturnValue;
            }
            return "";
        }

        /// <summary>
        /// Overwrites the preset named in the combo box with the current grid values. Nothing is
        /// written, and no message is shown, when the file cannot be read or no preset has that
        /// exact name.
        /// </summary>
        public virtual void buttonSave_Click(object sender, EventArgs e)
        {
            DataTable dtt = ((DataTable)dgData.DataSource).Copy();
            dtt.TableName = (string)dimensionPresetComboBox.SelectedItem;
            dtt.AcceptChanges();
            RulesParametrsSerializationInfo rulesParametrsSerializationInfo = (RulesParametrsSerializationInfo)AppDomainUtils.ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), PreselectedRulesXML.xmlFileName, true);
            if (rulesParametrsSerializationInfo != null && rulesParametrsSerializationInfo.rules.Any((RulesPaerametersSerializationEntity x) => x.name == dtt.TableName))
            {
                activeParameterSet.Refresh(dtt);
                RulesPaerametersSerializationEntity configuration = GetConfiguration(rulesParametrsSerializationInfo, dtt.TableName);
                configuration.name = dtt.TableName;
                // The stored entry now refers to activeParameterSet, the same object the form
                // keeps editing.
                configuration.rulesParameters = activeParameterSet;
                AppDomainUtils.ApplicationData.SerializeXml(rulesParametrsSerializationInfo, PreselectedRulesXML.xmlFileName);
            }
        }

        public virtual void buttonDefault_Click(object sender, EventArgs e)
        {
            SetDefaultConifguration();
        }

        /// <summary>
        /// Marks the preset selected in the combo box as the default in the file, but only if a
        /// preset with that exact name exists. Runs from the Set as Default button, which the
        /// designer hides, and from FormClosing. The preset selected at closing therefore becomes
        /// the default next time. Errors while reading or writing are swallowed.
        /// </summary>
        public virtual void SetDefaultConifguration()
        {
            try
            {
                string text = (string)dimensionPresetComboBox.SelectedItem;
                RulesParametrsSerializationInfo rulesParametrsSerializationInfo = (RulesParametrsSerializationInfo)AppDomainUtils.ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), PreselectedRulesXML.xmlFileName, true);
                if (rulesParametrsSerializationInfo != null && GetConfiguration(rulesParametrsSerializationInfo, text) != null)
                {
                    rulesParametrsSerializationInfo.defaultRuleName = text;
                    AppDomainUtils.ApplicationData.SerializeXml(rulesParametrsSerializationInfo, PreselectedRulesXML.xmlFileName);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes the selected preset and rewrites the file. If the deleted preset was the
        /// default, the first remaining preset in file order becomes the default and is selected.
        /// Otherwise the existing default is selected again. Deleting the last preset empties the
        /// combo box and disables Rename and Delete, while the grid keeps showing the old values.
        /// </summary>
        public virtual void buttonDelete_Click(object sender, EventArgs e)
        {
            string text = (string)dimensionPresetComboBox.SelectedItem;
            RulesParametrsSerializationInfo rulesParametrsSerializationInfo = (RulesParametrsSerializationInfo)AppDomainUtils.ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), PreselectedRulesXML.xmlFileName, true);
            if (rulesParametrsSerializationInfo != null)
            {
                RulesPaerametersSerializationEntity configuration = GetConfiguration(rulesParametrsSerializationInfo, text);
                if (configuration != null)
                {
                    rulesParametrsSerializationInfo.rules.Remove(configuration);
                }
                // Load treats an empty preset list like a missing file, so the built-in presets
                // come back the next time the form opens.
                if (rulesParametrsSerializationInfo.rules.Count == 0)
                {
                    IList<string> list = new List<string>();
                    dimensionPresetComboBox.DataSource = (object)list;
                    dimensionPresetComboBox.SelectedText = "";
                    dimensionPresetComboBox.SelectedItem = "";
                    buttonRename.Enabled = false;
                    buttonDelete.Enabled = false;
                    buttonRename.Enabled = false;
                }
                else if (text == rulesParametrsSerializationInfo.defaultRuleName)
                {
                    // rules[0] is first in file order, which need not be the first entry in the
                    // sorted combo box.
                    rulesParametrsSerializationInfo.defaultRuleName = rulesParametrsSerializationInfo.rules[0].name;
                    RefreshComboBoxItems(rulesParametrsSerializationInfo, rulesParametrsSerializationInfo.rules[0].name);
                }
                else
                {
                    RefreshComboBoxItems(rulesParametrsSerializationInfo, rulesParametrsSerializationInfo.defaultRuleName);
                }
                AppDomainUtils.ApplicationData.SerializeXml(rulesParametrsSerializationInfo, PreselectedRulesXML.xmlFileName);
            }
        }

        /// <summary>
        /// Reloads the preset from the file each time. Grid edits not stored with Save or Save As
        /// are therefore discarded when another preset is picked. The empty selection left by
        /// deleting the last preset is skipped.
        /// </summary>
        public virtual void dimensionPresetComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            RulesParametrsSerializationInfo rulesParametrsSerializationInfo = (RulesParametrsSerializationInfo)AppDomainUtils.ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), PreselectedRulesXML.xmlFileName, true);
            if (rulesParametrsSerializationInfo != null)
            {
                string text = (string)comboBox.SelectedItem;
                if (!string.IsNullOrEmpty(text))
                {
                    RulesPaerametersSerializationEntity configuration = GetConfiguration(rulesParametrsSerializationInfo, text);
                    // The grid and activeParameterSet both come from this one freshly read preset,
                    // so Create Areas starts from the stored values plus any later edits.
                    SetActiveConfiguration(configuration);
                    activeParameterSet = configuration.rulesParameters;
                }
            }
        }

        /// <summary>
        /// Looks a preset up by an explicit name: the first exact, case-sensitive match, or null if
        /// none.
        /// </summary>
        public RulesPaerametersSerializationEntity GetConfiguration(RulesParametrsSerializationInfo ds, string configurationName)
        {
            foreach (RulesPaerametersSerializationEntity item in ds.rules)
            {
                if (item.name == configurationName)
                {
                    foreach (RuleParameter item2 in item.rulesParameters.RuleParameters)
                    {
                        // As in GetDefaultConfiguration, DataType is rebuilt from DataTypeString
                        // so that SetActiveConfiguration can tell bool and list parameters apart.
                        item2.DataType = Type.GetType(item2.DataTypeString);
                    }
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs on every close, however it is triggered. It stores the selected preset as the
        /// default, then records the bounds in the static fields that SetPosition reads.
        /// </summary>
        private void AreasInsertConfigurationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SetDefaultConifguration();
            locationX = base.Location.X;
            locationY = base.Location.Y;
            formHeight = base.Height;
            formWidth = base.Width;
        }

        /// <summary>
        /// oldName is read before the prompt, so the preset replaced is the one selected when
        /// Rename was clicked. Renaming to the same name counts as an existing name and is refused.
        /// The new entry is appended and the old one removed, so the renamed preset moves to the
        /// end of the file's list. defaultRuleName is not changed here.
        /// </summary>
        public virtual void buttonRename_Click(object sender, EventArgs e)
        {
            string oldName = (string)dimensionPresetComboBox.SelectedItem;
            string newName = GetPressetName();
            if ("" == newName)
            {
                return;
            }
            DataTable dtt = ((DataTable)dgData.DataSource).Copy();
            dtt.TableName = newName;
            dtt.AcceptChanges();
            RulesParametrsSerializationInfo rulesParametrsSerializationInfo = (RulesParametrsSerializationInfo)AppDomainUtils.ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), PreselectedRulesXML.xmlFileName, true);
            if (rulesParametrsSerializationInfo != null)
            {
                // An existing name is refused. Otherwise the grid values are stored under the new
                // name in place of the old preset.
                if (!rulesParametrsSerializationInfo.rules.Any((RulesPaerametersSerializationEntity x) => x.name == newName))
                {
                    activeParameterSet.Refresh(dtt);
                    RulesPaerametersSerializationEntity rulesPaerametersSerializationEntity = new RulesPaerametersSerializationEntity();
                    rulesPaerametersSerializationEntity.name = newName;
                    rulesPaerametersSerializationEntity.rulesParameters = activeParameterSet;
                    rulesParametrsSerializationInfo.rules.Add(rulesPaerametersSerializationEntity);
                    rulesParametrsSerializationInfo.rules.Remove(GetConfiguration(rulesParametrsSerializationInfo, oldName));
                    AppDomainUtils.ApplicationData.SerializeXml(rulesParametrsSerializationInfo, PreselectedRulesXML.xmlFileName);
                    RefreshComboBoxItems(rulesParametrsSerializationInfo, newName);
                }
                else
                {
                    string text = Localization.GetString("messagePreselectedSettingExists");
                    string componentName = AppDomainUtils.ConfigAppDomain.GetComponentName();
                    MessageBox.Show(text, componentName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
        }

        public void OpenHelp(object sender, HelpEventArgs hlpevent)
        {
        }

        public virtual void dgData_MouseDown(object sender, MouseEventArgs e)
        {
            // Clears the cell selection on every mouse press in the grid.
            dgData.ClearSelection();
        }

        /// <summary>
        /// Recolours row 1 on a click to match the row 2 checkbox: grey when it is checked, white
        /// otherwise. Header clicks, with index -1, are ignored. Only the colour changes; ReadOnly
        /// stays as the other handlers set it. If row 2 is not a checkbox cell, the handler returns
        /// without a refresh.
        /// </summary>
        public virtual void dgData_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != -1 && e.RowIndex != -1)
            {
                Color backColor = dgData[e.ColumnIndex, e.RowIndex].Style.BackColor;
                if (e.RowIndex == 1)
                {
                    try
                    {
                        var d = Convert.ToBoolean((dgData[e.ColumnIndex, 2] as DataGridViewCheckBoxCell).Value);
                        if (d)
                        {
                            dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = System.Drawing.Color.LightGray;
                        }
                        else
                        {
                            dgData[e.ColumnIndex, e.RowIndex].Style.BackColor = System.Drawing.Color.White;
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    dgData.Refresh();
                }
            }
        }
    }
}
