using Ac.Mui;
using AlvoNo.Revit.RAS.Classes.Area;
using AlvoNo.Revit.RAS.Forms;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace AlvoNo.Revit.SmartFloors.FloorCreationManager
{
    /// <summary>
    /// The rules for placing floors by room boundaries: the areas rules dialog of RAS working on
    /// the floor rule file (FileNameForRules). OK saves the shown preset and closes; the Create
    /// button places floors of the rules' floor type in the selected rooms (else the rooms of the
    /// active view's level).
    /// </summary>
    public class FloorInsertionConfiguration : AreasInsertConfigurationForm
    {
        /// <summary>
        /// Why a room got no floor.
        /// </summary>
        public enum FloorInsertionError
        {
            FloorProfileNotClosed,
            LevelNotFound,
            RoomAlreadyContainsFloor,
            RoomWithSeparationLine,
        }

        /// <summary>
        /// The user's floor rule file (in the add-in's application data folder).
        /// </summary>
        public static string FileNameForRules = "FloorRuleList.xml";

        private const BuiltInParameter FloorTypeRuleId = BuiltInParameter.ELEM_TYPE_PARAM;
        private const BuiltInParameter ExteriorCenterlineRuleId = (BuiltInParameter)(-1006430);
        private const BuiltInParameter ExteriorOffsetRuleId = (BuiltInParameter)(-1018270);
        private const BuiltInParameter InteriorCenterlineRuleId = (BuiltInParameter)(-1006434);
        private const BuiltInParameter InteriorOffsetRuleId = (BuiltInParameter)(-1012403);
        private const BuiltInParameter OpeningsRuleId = (BuiltInParameter)(-1001301);
        private const BuiltInParameter MassCalculationRuleId = (BuiltInParameter)(-1001713);
        private const BuiltInParameter FloorOffsetRuleId = (BuiltInParameter)(-1001951);

        public FloorInsertionConfiguration()
        {
            // The inherited dialog reads and writes the rule file named here.
            PreselectedRulesXML.xmlFileName = FileNameForRules;
        }

        /// <summary>
        /// Writes the floor rule file with one preset: no floor type yet (the document's floor
        /// types are offered when the rules are shown), faces of walls, no offsets, openings and
        /// mass calculation off.
        /// </summary>
        public static void InitializeDefaultConfigurationForFloors()
        {
            var set = new RuleParameterSet { CaptionWidth = 160, RuleParameters = new List<RuleParameter>() };
            set.RuleParameters.Add(Rule(FloorTypeRuleId, "labelFloorType", string.Empty, typeof(string)));
            set.RuleParameters.Add(Rule(ExteriorCenterlineRuleId, "labelExteriorWallCenterline", Convert.ToString(false), typeof(bool)));
            set.RuleParameters.Add(Rule(ExteriorOffsetRuleId, "labelFloorBoundaryExteriorWallOffset", Convert.ToString(Convert.ToDouble(0)), typeof(double)));
            set.RuleParameters.Add(Rule(InteriorCenterlineRuleId, "labelInteriorWallCenterline", Convert.ToString(false), typeof(bool)));
            set.RuleParameters.Add(Rule(InteriorOffsetRuleId, "labelFloorBoundaryInteriorWallOffset", Convert.ToString(Convert.ToDouble(0)), typeof(double)));
            set.RuleParameters.Add(Rule(OpeningsRuleId, "labelIncludeOpenings", Convert.ToString(false), typeof(bool)));
            set.RuleParameters.Add(Rule(MassCalculationRuleId, "labelIncludeMassCalculation", Convert.ToString(false), typeof(bool)));
            set.RuleParameters.Add(Rule(FloorOffsetRuleId, "labelFloorOffset", Convert.ToString(Convert.ToDouble(0)), typeof(double)));

            string name = Localization.GetString("globalCaptionDefaultConfiguration", "Default Configuration");
            var info = new RulesParametrsSerializationInfo { defaultRuleName = name };
            info.rules.Add(new RulesPaerametersSerializationEntity { name = name, rulesParameters = set });
            ApplicationData.SerializeXml(info, FileNameForRules);
        }

        private static RuleParameter Rule(BuiltInParameter id, string captionKey, string value, Type type)
        {
            var rule = new RuleParameter { Id = id, Caption = Localization.GetString(captionKey), ValueString = value };
            rule.SetDataType(type);
            return rule;
        }

        /// <summary>
        /// Turns the rules' lengths from Revit's internal feet into the document's unit.
        /// </summary>
        public static void ConvertValuesFromApi(ref RulesParametrsSerializationInfo ds, Document document)
        {
            foreach (RulesPaerametersSerializationEntity entity in ds.rules)
            {
                foreach (RuleParameter rule in entity.rulesParameters.RuleParameters)
                {
                    if ((rule.Id == ExteriorOffsetRuleId || rule.Id == InteriorOffsetRuleId || rule.Id == FloorOffsetRuleId) && double.TryParse(rule.ValueString, out double value))
                    {
                        rule.ValueString = Convert.ToString(value.Document_Length_DUT_FromApi(document));
                    }
                }
            }
        }

        /// <summary>
        /// Offers the document's floor types in every preset's floor type rule; a chosen type the
        /// document no longer has is replaced by the first one. False when the document has no
        /// floor types.
        /// </summary>
        public bool ClearIfNotExistAndAddNewFloorTypesKeyValuePairToFloorTypeParameter(RulesParametrsSerializationInfo ds)
        {
            List<string> floorTypeNames = new FilteredElementCollector(uiApp.ActiveUIDocument.Document).OfClass(typeof(FloorType))
                .Select(t => t.Name).Distinct().OrderBy(n => n).ToList();
            if (floorTypeNames.Count == 0)
            {
                return false;
            }
            foreach (RulesPaerametersSerializationEntity entity in ds.rules)
            {
                RuleParameter rule = entity.rulesParameters.RuleParameters.FirstOrDefault(r => r.Id == FloorTypeRuleId);
                if (rule == null)
                {
                    continue;
                }
                rule.KeyValues = null;
                foreach (string name in floorTypeNames)
                {
                    rule.AddKeyValue(name, name);
                }
                if (!rule.ContainsKey(rule.ValueString))
                {
                    rule.ValueString = floorTypeNames[0];
                }
            }
            return true;
        }

        /// <summary>
        /// Places floors of the type by the boundaries of the selected rooms (else the rooms of the
        /// active view's level) with the active rules, and tells how many were placed.
        /// </summary>
        public void InsertFloorsByRoomBoundaries(string floorTypeName)
        {
            if (!new FilteredElementCollector(uiApp.ActiveUIDocument.Document).OfClass(typeof(FloorType)).Any(t => t.Name == floorTypeName))
            {
                MessageBox.Show(Localization.GetString("messagePleaseDefineFloorTypeInConfiguration"), ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            List<Room> rooms = GetSelectedRooms();
            if (rooms.Count == 0)
            {
                rooms = GetAllRoomsInActiveView();
            }
            if (rooms.Count == 0)
            {
                MessageBox.Show(Localization.GetString("messageNoRooms"), ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            var createdFloors = new ElementSet();
            var notInserted = new List<Tuple<Element, FloorInsertionError>>();
            new FloorCreationManager { uiApp = uiApp }.CreateFloors(rooms, activeParameterSet, ref createdFloors, ref notInserted);
            MessageBox.Show(string.Format(Localization.GetString("messageInsertedFloors", "{0}"), createdFloors.Size), ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Loads the floor rules (writing the defaults first when the user has none) with the
        /// document's floor types offered.
        /// </summary>
        public override void AreasInsertConfigurationForm_Load(object sender, EventArgs e)
        {
            var ds = (RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), FileNameForRules, true);
            if (ds == null)
            {
                InitializeDefaultConfigurationForFloors();
                ds = (RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), FileNameForRules, true);
            }
            if (ds != null && ClearIfNotExistAndAddNewFloorTypesKeyValuePairToFloorTypeParameter(ds))
            {
                ApplicationData.SerializeXml(ds, FileNameForRules);
            }
            base.AreasInsertConfigurationForm_Load(sender, e);
        }

        /// <summary>
        /// OK: the shown rules are saved into their preset and the dialog closes.
        /// </summary>
        public override void buttonOK_Click(object sender, EventArgs e)
        {
            RefreshActiveParameterSet(dgData.DataSource as DataTable);
            buttonSave_Click(sender, e);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Create: floors are placed with the shown rules.
        /// </summary>
        public override void buttonDefault_Click(object sender, EventArgs e)
        {
            RefreshActiveParameterSet(dgData.DataSource as DataTable);
            InsertFloorsByRoomBoundaries(activeParameterSet.GetValueString(FloorTypeRuleId));
        }
    }
}
