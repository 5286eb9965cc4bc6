using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.SmartFloors
{
    public class InsertOpeningsTests
    {
        [Fact]
        public void InsertOpenings_CutsTheWallsFootprintOutOfTheSmartFloorItCrosses()
        {
            using var model = new SmartFloorsModel();
            var panel = model.AddPanel(0, 0, 10, 4, new XYZ(0, 0, 0), new XYZ(0, 4, 0));
            model.AddWall(new XYZ(5, -2, 0), new XYZ(5, 6, 0), 1);
            model.AddWall(new XYZ(20, -2, 0), new XYZ(20, 6, 0), 1);

            var result = model.Run("CommandInsertOpenings");

            Assert.Equal(Result.Succeeded, result);
            var opening = Assert.Single(new FilteredElementCollector(model.Document).OfClass(typeof(Opening)).Cast<Opening>());
            Assert.Same(panel, opening.Host);
            var corners = opening.BoundaryCurves.Cast<Curve>().Select(c => c.GetEndPoint(0)).ToList();
            Assert.Equal(new[] { 4.5, 5.5 }, corners.Select(p => System.Math.Round(p.X, 6)).Distinct().OrderBy(x => x));
            Assert.Equal(new[] { 0.0, 4.0 }, corners.Select(p => System.Math.Round(p.Y, 6)).Distinct().OrderBy(y => y));
        }
    }
}
