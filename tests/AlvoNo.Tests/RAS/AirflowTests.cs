using System.Linq;
using AlvoNo.Revit.Extentions.Common.Controls;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class AirflowTests
    {
        private const double SquareFeetPerSquareMeter = 1 / 0.09290304;
        private const double CubicFeetPerLiter = 0.0353146667;
        private const double CubicFeetPerCubicMeter = 1 / 0.028316846592;

        [Fact]
        public void CalculateSpecifiedSupplyAirflow_WritesAreaTimesAirPerAreaIntoEachSpace()
        {
            var model = new RasModel();
            var spaces = new[] { 20.0, 30.0, 50.0 }.Select((squareMeters, i) =>
            {
                var space = model.Document.Create.NewSpace(model.Level0, new UV(5 + 10 * (i % 2), 5));
                space.Number = "S" + i;
                space.AddParameter("Area", StorageType.Double, squareMeters * SquareFeetPerSquareMeter, BuiltInParameter.ROOM_AREA, isReadOnly: true);
                // 2 l/s per square metre, in internal units (cubic feet per second per square foot).
                space.AddParameter("Supply Air per Area", StorageType.Double, 2 * CubicFeetPerLiter / SquareFeetPerSquareMeter);
                space.AddParameter("Specified Supply Airflow", StorageType.Double, 0.0, BuiltInParameter.RBS_ROOM_DESIGN_SUPPLY_AIRFLOW_PARAM);
                return space;
            }).ToList();
            Result result;
            using (new DialogScript(form =>
            {
                var grid = (MODIFY2_TEST)form;
                Assert.Equal(3, grid.elementBrowser.bidBrowser.dataGridView.Rows.Count);
                grid.elementBrowser.bidBrowser.dataGridView.SelectAll();
                grid.FormController.GridContextMenu.Items.Find("menuItemCalculateSpecifiedSupplyAirflowByArea", true).Single().PerformClick();
                DialogScript.Click(form, "buttonOk");
            }))
                result = model.Run("CommandCalculateSpecifiedSupplyAirflow");

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { 40.0, 60.0, 100.0 }, spaces.Select(s => System.Math.Round(s.get_Parameter(BuiltInParameter.RBS_ROOM_DESIGN_SUPPLY_AIRFLOW_PARAM).AsDouble() / CubicFeetPerLiter, 6)));
        }

        [Fact]
        public void CalculateSpecifiedSupplyAirflow_ByChangesWritesVolumeTimesChangesPerHourInLitersPerSecond()
        {
            var model = new RasModel();
            var space = model.Document.Create.NewSpace(model.Level0, new UV(5, 5));
            space.AddParameter("Volume", StorageType.Double, 45 * CubicFeetPerCubicMeter, BuiltInParameter.ROOM_VOLUME, isReadOnly: true);
            space.AddParameter("Supply Air Changes per Hour", StorageType.Double, 2.0);
            space.AddParameter("Specified Supply Airflow", StorageType.Double, 0.0, BuiltInParameter.RBS_ROOM_DESIGN_SUPPLY_AIRFLOW_PARAM);
            Result result;
            using (new DialogScript(form =>
            {
                var grid = (MODIFY2_TEST)form;
                grid.elementBrowser.bidBrowser.dataGridView.SelectAll();
                grid.FormController.GridContextMenu.Items.Find("menuItemCalculateSpecifiedSupplyAirflowByChanges", true).Single().PerformClick();
                DialogScript.Click(form, "buttonOk");
            }))
                result = model.Run("CommandCalculateSpecifiedSupplyAirflow");

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(25.0, space.get_Parameter(BuiltInParameter.RBS_ROOM_DESIGN_SUPPLY_AIRFLOW_PARAM).AsDouble() / CubicFeetPerLiter, 6);
        }

        [Fact]
        public void CalculateSpecifiedExhaustAirflow_ByFixtureUnitWritesTheRateTimesTheFixturesInTheSpace()
        {
            var model = new RasModel();
            var space = model.Document.Create.NewSpace(model.Level0, new UV(5, 5));
            space.Number = "S1";
            space.Name = "Toilets";
            space.AddParameter("Exhaust Air per Fixture Unit", StorageType.Double, 12 * CubicFeetPerLiter);
            space.AddParameter("Specified Exhaust Airflow", StorageType.Double, 0.0, BuiltInParameter.RBS_EXHAUST_AIRFLOW_PARAM);
            new FamilyInstance(model.Document, BuiltInCategory.OST_PlumbingFixtures, new XYZ(2, 2, 0));
            new FamilyInstance(model.Document, BuiltInCategory.OST_PlumbingFixtures, new XYZ(8, 3, 0));
            Result result;
            using (new DialogScript(form =>
            {
                var grid = (MODIFY2_TEST)form;
                grid.elementBrowser.bidBrowser.dataGridView.SelectAll();
                grid.FormController.GridContextMenu.Items.Find("menuItemCalculateSpecifiedExhaustAirflowByFixtureUnit", true).Single().PerformClick();
                DialogScript.Click(form, "buttonOk");
            }))
                result = model.Run("CommandCalculateSpecifiedExhaustAirflow");

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(24.0, space.get_Parameter(BuiltInParameter.RBS_EXHAUST_AIRFLOW_PARAM).AsDouble() / CubicFeetPerLiter, 6);
        }

        [Fact]
        public void CalculateSpecifiedExhaustAirflow_OpensWithItsItemsAndWritesAreaTimesAirPerArea()
        {
            var model = new RasModel();
            var space = model.Document.Create.NewSpace(model.Level0, new UV(5, 5));
            space.AddParameter("Area", StorageType.Double, 20 * SquareFeetPerSquareMeter, BuiltInParameter.ROOM_AREA, isReadOnly: true);
            space.AddParameter("Exhaust Air per Area", StorageType.Double, 2 * CubicFeetPerLiter / SquareFeetPerSquareMeter);
            space.AddParameter("Specified Exhaust Airflow", StorageType.Double, 0.0, BuiltInParameter.RBS_EXHAUST_AIRFLOW_PARAM);
            string[] items = null;
            Result result;
            using (new DialogScript(form =>
            {
                var grid = (MODIFY2_TEST)form;
                items = grid.FormController.GridContextMenu.Items.Cast<ToolStripItem>().Where(i => !string.IsNullOrEmpty(i.Text)).Select(i => i.Name).ToArray();
                grid.elementBrowser.bidBrowser.dataGridView.SelectAll();
                grid.FormController.GridContextMenu.Items.Find("menuItemCalculateSpecifiedExhaustAirflowByArea", true).Single().PerformClick();
                DialogScript.Click(form, "buttonOk");
            }))
                result = model.Run("CommandCalculateSpecifiedExhaustAirflow");

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { "ByArea", "ByChangesPerHour", "ByPerson", "ByFixtureUnit", "BySpace", "menuItemDeleteRows" },
                items.Select(n => n.Replace("menuItemCalculateSpecifiedExhaustAirflow", "")));
            Assert.Equal(40.0, space.get_Parameter(BuiltInParameter.RBS_EXHAUST_AIRFLOW_PARAM).AsDouble() / CubicFeetPerLiter, 6);
        }
    }
}
