using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlvoNo.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls;
using AlvoNo.Revit.RAS.Forms;
using AlvoNo.Revit.SmartFloors.FloorCreationManager;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.SmartFloors
{
    public class ByRoomTests
    {
        internal static List<Floor> Floors(SmartFloorsModel model) =>
            new FilteredElementCollector(model.Document).OfClass(typeof(Floor)).Cast<Floor>().ToList();

        internal static double[] Xs(Floor floor) =>
            AlvoNo.ElementUtils.FloorUtils.GetFloorBoundaryCurves(floor).Select(c => System.Math.Round(c.GetEndPoint(0).X, 6)).Distinct().OrderBy(x => x).ToArray();

        // The floor rules as saved by the rules dialog: the defaults (floors on the walls' faces)
        // with the model's floor type, or on the exterior walls' centre lines.
        internal static void SaveRules(SmartFloorsModel model, bool exteriorWallCentreLine = false)
        {
            FloorInsertionConfiguration.InitializeDefaultConfigurationForFloors();
            var rules = (RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), FloorInsertionConfiguration.FileNameForRules);
            var rule = rules.rules.Single().rulesParameters.RuleParameters;
            rule.Single(r => r.Id == BuiltInParameter.ELEM_TYPE_PARAM).ValueString = model.FloorType.Name;
            rule.Single(r => r.Id == (BuiltInParameter)(-1006430)).ValueString = exteriorWallCentreLine.ToString();
            ApplicationData.SerializeXml(rules, FloorInsertionConfiguration.FileNameForRules);
        }

        // The elements the open room or floor browser lists.
        private static List<Element> Listed() =>
            Application.OpenForms.OfType<ModifyFormModless>().Single().elementBrowser.bidBrowser.dataGridView.Rows.Cast<DataGridViewRow>()
                .Select(r => ((AlvoNo.ElementExtentions.ElementInfoCS)((System.Data.DataRowView)r.DataBoundItem).Row["AGAElementHid"]).Element).ToList();

        // In the open room or floor browser: the user selects every row and clicks the button.
        internal static List<string> ClickForAllRows(string button)
        {
            var form = Application.OpenForms.OfType<ModifyFormModless>().Single();
            var shown = new List<string>();
            var stop = SmartFloorsModel.AnswerMessageBoxes(shown);
            try
            {
                form.elementBrowser.bidBrowser.dataGridView.ClearSelection();
                form.elementBrowser.bidBrowser.dataGridView.SelectAll();
                ((Button)form.Controls.Find(button, true).Single()).PerformClick();
            }
            finally
            {
                stop();
                form.Close();
            }
            return shown;
        }

        [Fact]
        public void FloorPlacementConfiguration_SavesTheShownRulesWithTheDocumentsFloorType()
        {
            using var model = new SmartFloorsModel();
            SmartFloorsModel.WhenShown<FloorInsertionConfiguration>(form =>
            {
                var grid = (DataGridView)form.Controls.Find("dgData", true).Single();
                grid.Rows.Cast<DataGridViewRow>().Last().Cells["Value"].Value = "0.25";
                form.buttonInsertArea.PerformClick();
            });

            var result = model.Run("CommandFloorPlacementConfiguration");

            Assert.Equal(Result.Succeeded, result);
            var saved = (RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), FloorInsertionConfiguration.FileNameForRules);
            var rules = saved.rules.Single().rulesParameters;
            Assert.Equal(model.FloorType.Name, rules.GetValueString(BuiltInParameter.ELEM_TYPE_PARAM));
            Assert.Equal("0.25", rules.RuleParameters.Last().ValueString);
        }

        [Fact]
        public void PlaceFloor_PlacesAFloorOfTheRulesTypeInTheSelectedRoomOnItsWallFaces()
        {
            using var model = new SmartFloorsModel();
            model.AddRoomInWalls(20);

            var result = model.Run("CommandPlaceFloor");
            SaveRules(model);
            var shown = ClickForAllRows("buttonPlaceFloors");

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { "Smart Floors Inserted" }, shown);
            var floor = Assert.Single(Floors(model));
            Assert.Equal(model.FloorType.Id, floor.GetTypeId());
            Assert.Equal(new[] { 0.5, 19.5 }, Xs(floor));
        }
    
        [Fact]
        public void ModifyPlacedFloors_LaysTheSelectedFloorAgainByTheCurrentRules()
        {
            using var model = new SmartFloorsModel();
            model.AddRoomInWalls(20);
            model.Run("CommandPlaceFloor");
            SaveRules(model);
            ClickForAllRows("buttonPlaceFloors");
            SaveRules(model, exteriorWallCentreLine: true);

            var placed = Assert.Single(Floors(model));

            var result = model.Run("CommandModifyPlacedFloors");
            var listed = Listed();
            var shown = ClickForAllRows("buttonUpdateByConfiguration");

            Assert.Equal(Result.Succeeded, result);
            Assert.Same(placed, Assert.Single(listed));
            Assert.Empty(shown);
            var floor = Assert.Single(Floors(model));
            Assert.Equal(new[] { 0.0, 20 }, Xs(floor));
        }
    }
}
