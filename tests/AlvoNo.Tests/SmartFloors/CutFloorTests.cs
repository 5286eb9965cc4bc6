using System.Collections.Generic;
using System.Linq;
using AlvoNo.Revit.SmartFloors.Functions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.SmartFloors
{
    public class CutFloorTests
    {
        [Fact]
        public void CutFloor_SplitsTheSelectedPanelInTwoAlongThePickedWall()
        {
            using var model = new SmartFloorsModel();
            PanelGroupTests.InsertGroup(model);
            var floors = new FilteredElementCollector(model.Document).OfClass(typeof(Floor)).Cast<Floor>().ToList();
            var panel = floors.OrderBy(f => AlvoNo.ElementUtils.FloorUtils.GetFloorBoundaryCurves(f).Min(c => c.GetEndPoint(0).X)).First();
            var wall = model.AddWall(new XYZ(-2, 10, 0), new XYZ(20, 10, 0), 0.5);
            model.UiApp.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { panel.Id });
            model.UiApp.ActiveUIDocument.Selection.Picks.Enqueue(wall);
            var shown = new List<string>();
            var stop = SmartFloorsModel.AnswerMessageBoxes(shown);

            var result = model.Run("CutFloor");
            stop();

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { "Panels are splitter", "Floor {0} Was Cut" }, shown);
            var pieces = new FilteredElementCollector(model.Document).OfClass(typeof(Floor)).Cast<Floor>().Except(floors.Where(f => f != panel))
                .Select(f => AlvoNo.ElementUtils.FloorUtils.GetFloorBoundaryCurves(f).Select(c => c.GetEndPoint(0)).ToList()).ToList();
            Assert.Equal(2, pieces.Count);
            Assert.Equal(new[] { (0.0, 10.0), (10.0, 20.0) }, pieces.Select(p => (p.Min(q => q.Y), p.Max(q => q.Y))).OrderBy(y => y.Item1));
            Assert.All(pieces, p => Assert.Equal(4800 / 304.8 / 4, p.Max(q => q.X) - p.Min(q => q.X), 9));
            Assert.Equal(5, GeneralSmartFloorFuctions.GetExistingSmartFloors(model.Document).Count);
        }
    }
}
