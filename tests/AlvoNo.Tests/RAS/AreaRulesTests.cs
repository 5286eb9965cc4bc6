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
        public void CreateBoundariesAndAreas_ByTheWallCentreRuleBoundsTheAreaOnTheWallCentreLines()
        {
            var model = new RasModel();
            var doc = model.Document;
            var plan = new ViewPlan(doc, ViewType.AreaPlan, model.Level0) { AreaScheme = new AreaScheme(doc, "Rentable", false) };
            doc.ActiveView = plan;
            var exterior = new WallType(doc, WallKind.Basic);
            exterior.AddParameter("Function", StorageType.Integer, 1, BuiltInParameter.FUNCTION_PARAM);
            var corners = new[] { new XYZ(0, 0, 0), new XYZ(20, 0, 0), new XYZ(20, 20, 0), new XYZ(0, 20, 0) };
            for (int i = 0; i < 4; i++)
                new Wall(doc, Line.CreateBound(corners[i], corners[(i + 1) % 4]), model.Level0) { Width = 1, WallType = exterior };
            var faces = new[] { new XYZ(0.5, 0.5, 0), new XYZ(19.5, 0.5, 0), new XYZ(19.5, 19.5, 0), new XYZ(0.5, 19.5, 0) };
            doc.BoundaryRegions.Clear();
            doc.BoundaryRegions.Add(new KeyValuePair<ElementId, IList<Curve>>(model.Level0.Id,
                Enumerable.Range(0, 4).Select(i => (Curve)Line.CreateBound(faces[i], faces[(i + 1) % 4])).ToList()));
            var room = doc.Create.NewRoom(model.Level0, new UV(10, 10));
            AreasInsertConfigurationForm.InitializeDefaultConfiguration();
            var rules = (RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), PreselectedRulesXML.xmlFileName);
            rules.rules.Single(r => r.name == rules.defaultRuleName).rulesParameters.RuleParameters[0].ValueString = "WC";
            ApplicationData.SerializeXml(rules, PreselectedRulesXML.xmlFileName);
            Result result;
            using (new DialogScript(inserted => DialogScript.Click(inserted, "OK")))
                result = model.Run("CreateBoundariesAndAreas");
            File.Delete(RasModel.UserFile(PreselectedRulesXML.xmlFileName));

            var area = Assert.Single(model.All<Area>());
            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(400, area.Area, 6);
            Assert.Equal(4, model.All<ModelCurve>().Count(c => c.OwnerViewId == plan.Id));
            Assert.All(model.All<ModelCurve>(), c => Assert.Contains(c.GeometryCurve.GetEndPoint(0), corners, new PointComparer()));
        }

        private sealed class PointComparer : IEqualityComparer<XYZ>
        {
            public bool Equals(XYZ a, XYZ b) => a.IsAlmostEqualTo(b, 1e-6);
            public int GetHashCode(XYZ p) => 0;
        }
    }
}
