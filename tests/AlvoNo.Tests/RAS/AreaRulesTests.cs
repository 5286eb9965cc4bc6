using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlvoNo.Revit.RAS.Forms;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class AreaRulesTests
    {
        [Fact]
        public void Configuration_SavesANewPresetThatIsReadBack()
        {
            var model = new RasModel();
            File.Delete(RasModel.UserFile(PreselectedRulesXML.xmlFileName));
            string[] presetsShown = null, presetsAfterSaveAs = null;
            object selectedAfterSaveAs = null;
            Result result;
            using (new DialogScript(
                rules =>
                {
                    var grid = DialogScript.Find<DataGridView>(rules, "dgData");
                    presetsShown = ((System.Collections.IEnumerable)DialogScript.Find<ComboBox>(rules, "dimensionPresetComboBox").DataSource).Cast<string>().ToArray();
                    grid.Rows[0].Cells["Value"].Value = "WC";
                    DialogScript.Click(rules, "buttonSaveAs");
                    var presets = DialogScript.Find<ComboBox>(rules, "dimensionPresetComboBox");
                    presetsAfterSaveAs = ((System.Collections.IEnumerable)presets.DataSource).Cast<string>().ToArray();
                    selectedAfterSaveAs = presets.SelectedItem;
                    DialogScript.Click(rules, "buttonClose");
                },
                name =>
                {
                    DialogScript.Find<TextBox>(name, "textBoxValue").Text = "Centre lines";
                    DialogScript.Click(name, "buttonOk");
                }))
                result = model.Run("Configuration");
            var saved = (RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), PreselectedRulesXML.xmlFileName);
            File.Delete(RasModel.UserFile(PreselectedRulesXML.xmlFileName));

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { "Área utilizável", "Net", "Total" }, presetsShown);
            Assert.Equal(new[] { "Área utilizável", "Centre lines", "Net", "Total" }, presetsAfterSaveAs);
            Assert.Equal("Centre lines", selectedAfterSaveAs);
            var preset = saved.rules.Single(r => r.name == "Centre lines");
            Assert.Equal("WC", preset.rulesParameters.RuleParameters[0].ValueString);
        }

        [Fact]
        public void Configuration_RenamesAndDeletesPresetsInTheListAndTheFile()
        {
            var model = new RasModel();
            File.Delete(RasModel.UserFile(PreselectedRulesXML.xmlFileName));
            string[] afterRename = null, afterDelete = null;
            Result result;
            using (new DialogScript(
                rules =>
                {
                    var presets = DialogScript.Find<ComboBox>(rules, "dimensionPresetComboBox");
                    presets.SelectedItem = "Net";
                    DialogScript.Click(rules, "buttonRename");
                    afterRename = ((System.Collections.IEnumerable)presets.DataSource).Cast<string>().ToArray();
                    presets.SelectedItem = "Net area";
                    DialogScript.Click(rules, "buttonDelete");
                    afterDelete = ((System.Collections.IEnumerable)presets.DataSource).Cast<string>().ToArray();
                    DialogScript.Click(rules, "buttonClose");
                },
                name =>
                {
                    DialogScript.Find<TextBox>(name, "textBoxValue").Text = "Net area";
                    DialogScript.Click(name, "buttonOk");
                }))
                result = model.Run("Configuration");
            var saved = (RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), PreselectedRulesXML.xmlFileName);
            File.Delete(RasModel.UserFile(PreselectedRulesXML.xmlFileName));

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { "Área utilizável", "Net area", "Total" }, afterRename);
            Assert.Equal(new[] { "Área utilizável", "Total" }, afterDelete);
            Assert.Equal(new[] { "Área utilizável", "Total" }, saved.rules.Select(r => r.name).OrderBy(n => n));
        }

        [Fact]
        public void Configuration_AfterEveryPresetIsDeletedSavesANewOneAndOpensAgainWithTheBuiltInPresets()
        {
            var model = new RasModel();
            File.Delete(RasModel.UserFile(PreselectedRulesXML.xmlFileName));
            string[] savedAs = null, reopened = null;
            Result deleted, opened;
            using (new DialogScript(
                rules =>
                {
                    var presets = DialogScript.Find<ComboBox>(rules, "dimensionPresetComboBox");
                    foreach (var name in new[] { "Net", "Total", "Área utilizável" })
                    {
                        presets.SelectedItem = name;
                        DialogScript.Click(rules, "buttonDelete");
                    }
                    DialogScript.Click(rules, "buttonSaveAs");
                    savedAs = ((System.Collections.IEnumerable)presets.DataSource).Cast<string>().ToArray();
                    DialogScript.Click(rules, "buttonDelete");
                    DialogScript.Click(rules, "buttonClose");
                },
                name =>
                {
                    DialogScript.Find<TextBox>(name, "textBoxValue").Text = "Mine";
                    DialogScript.Click(name, "buttonOk");
                }))
                deleted = model.Run("Configuration");
            using (new DialogScript(rules =>
            {
                reopened = ((System.Collections.IEnumerable)DialogScript.Find<ComboBox>(rules, "dimensionPresetComboBox").DataSource).Cast<string>().ToArray();
                DialogScript.Click(rules, "buttonClose");
            }))
                opened = model.Run("Configuration");
            File.Delete(RasModel.UserFile(PreselectedRulesXML.xmlFileName));

            Assert.Equal(Result.Succeeded, deleted);
            Assert.Equal(new[] { "Mine" }, savedAs);
            Assert.Equal(Result.Succeeded, opened);
            Assert.Equal(new[] { "Área utilizável", "Net", "Total" }, reopened);
        }

        [Fact]
        public void Configuration_ResetsANonNumericThicknessOrOpeningWidthToZero()
        {
            var model = new RasModel();
            File.Delete(RasModel.UserFile(PreselectedRulesXML.xmlFileName));
            object thickness = null, openingWidth = null;
            var script = new DialogScript(
                rules =>
                {
                    var grid = DialogScript.Find<DataGridView>(rules, "dgData");
                    grid.Rows[1].Cells["Value"].Value = "abc";
                    thickness = grid.Rows[1].Cells["Value"].Value;
                    grid.Rows[3].Cells["Value"].Value = "abc";
                    openingWidth = grid.Rows[3].Cells["Value"].Value;
                    DialogScript.Click(rules, "buttonClose");
                },
                notANumber => DialogScript.Click(notANumber, "OK"),
                notANumber => DialogScript.Click(notANumber, "OK"));
            using (script)
                Assert.Equal(Result.Succeeded, model.Run("Configuration"));
            File.Delete(RasModel.UserFile(PreselectedRulesXML.xmlFileName));

            Assert.Equal("0", thickness);
            Assert.Equal("0", openingWidth);
        }

        [Fact]
        public void CreateBoundariesAndAreas_ByTheWallCentreRuleBoundsTheAreaOnTheWallCentreLines()
        {
            var (model, plan, result) = CreateAreasOfASquareRoom("WC");

            var area = Assert.Single(model.All<Area>());
            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(400, area.Area, 6);
            Assert.Equal(4, model.All<ModelCurve>().Count(c => c.OwnerViewId == plan.Id));
            Assert.All(model.All<ModelCurve>(), c => Assert.Contains(c.GeometryCurve.GetEndPoint(0), Corners, new PointComparer()));
        }

        [Fact]
        public void CreateBoundariesAndAreas_ByTheExteriorFaceRuleTakesTheOuterFaceOfWallsFacingIn()
        {
            var (model, _, result) = CreateAreasOfASquareRoom("EF", wallsClockwise: true);

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(21 * 21, Assert.Single(model.All<Area>()).Area, 6);
        }

        [Fact]
        public void CreateBoundariesAndAreas_KeepsTheRoomsEdgeAlongARetainingWall()
        {
            var (model, plan, result) = CreateAreasOfASquareRoom("WC", bottomWallFunction: 3);

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(20 * 19.5, Assert.Single(model.All<Area>()).Area, 6);
            Assert.Equal(4, model.All<ModelCurve>().Count(c => c.OwnerViewId == plan.Id));
        }

        private static readonly XYZ[] Corners = { new XYZ(0, 0, 0), new XYZ(20, 0, 0), new XYZ(20, 20, 0), new XYZ(0, 20, 0) };

        /// <summary>
        /// Creates the boundaries and areas of a room on the inner faces of four 1 ft walls whose
        /// centre lines run round a 20 ft square, by the default preset with the exterior wall
        /// rule given. The walls are exterior, the bottom one of the function given; drawn
        /// clockwise, their exterior side faces into the room.
        /// </summary>
        private static (RasModel, ViewPlan, Result) CreateAreasOfASquareRoom(string rule, bool wallsClockwise = false, int bottomWallFunction = 1)
        {
            var model = new RasModel();
            var doc = model.Document;
            var plan = new ViewPlan(doc, ViewType.AreaPlan, model.Level0) { AreaScheme = new AreaScheme(doc, "Rentable", false) };
            doc.ActiveView = plan;
            for (int i = 0; i < 4; i++)
            {
                var type = new WallType(doc, WallKind.Basic);
                type.AddParameter("Function", StorageType.Integer, i == 0 ? bottomWallFunction : 1, BuiltInParameter.FUNCTION_PARAM);
                XYZ start = Corners[i], end = Corners[(i + 1) % 4];
                new Wall(doc, wallsClockwise ? Line.CreateBound(end, start) : Line.CreateBound(start, end), model.Level0) { Width = 1, WallType = type };
            }
            var faces = new[] { new XYZ(0.5, 0.5, 0), new XYZ(19.5, 0.5, 0), new XYZ(19.5, 19.5, 0), new XYZ(0.5, 19.5, 0) };
            doc.BoundaryRegions.Clear();
            doc.BoundaryRegions.Add(new KeyValuePair<ElementId, IList<Curve>>(model.Level0.Id,
                Enumerable.Range(0, 4).Select(i => (Curve)Line.CreateBound(faces[i], faces[(i + 1) % 4])).ToList()));
            doc.Create.NewRoom(model.Level0, new UV(10, 10));
            AreasInsertConfigurationForm.InitializeDefaultConfiguration();
            var rules = (RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), PreselectedRulesXML.xmlFileName);
            rules.rules.Single(r => r.name == rules.defaultRuleName).rulesParameters.RuleParameters[0].ValueString = rule;
            ApplicationData.SerializeXml(rules, PreselectedRulesXML.xmlFileName);
            Result result;
            using (new DialogScript(inserted => DialogScript.Click(inserted, "OK")))
                result = model.Run("CreateBoundariesAndAreas");
            File.Delete(RasModel.UserFile(PreselectedRulesXML.xmlFileName));
            return (model, plan, result);
        }

        private sealed class PointComparer : IEqualityComparer<XYZ>
        {
            public bool Equals(XYZ a, XYZ b) => a.IsAlmostEqualTo(b, 1e-6);
            public int GetHashCode(XYZ p) => 0;
        }
    }
}
