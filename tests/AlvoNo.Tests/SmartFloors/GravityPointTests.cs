using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.SmartFloors
{
    public class GravityPointTests
    {
        // Two selected floors, 10 × 4 ft and 2 × 4 ft, and the gravity-point family in the project
        // (or only in the installed library).
        private static List<XYZ> Insert(string action, bool familyInProject = true)
        {
            using var model = new SmartFloorsModel();
            if (familyInProject)
                model.LoadVoidFamily("M_Gravity_Center");
            var left = model.AddPanel(0, 0, 10, 4, new XYZ(0, 0, 0), new XYZ(0, 4, 0));
            var right = model.AddPanel(10, 0, 12, 4, new XYZ(10, 0, 0), new XYZ(10, 4, 0));
            model.UiApp.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { left.Id, right.Id });

            var stop = SmartFloorsModel.AnswerMessageBoxes(new List<string>()); // a missing family is told
            var result = model.Run(action);
            stop();
            Assert.Equal(Result.Succeeded, result);
            return new FilteredElementCollector(model.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Select(i => ((LocationPoint)i.Location).Point).OrderBy(p => p.X).ToList();
        }

        [Fact]
        public void InsertGravityPoints_MarksEachSelectedFloorsCentreOfMass()
        {
            var points = Insert("cInsertGravityPoints");

            Assert.Equal(new[] { 5.0, 11 }, points.Select(p => System.Math.Round(p.X, 9)));
            Assert.All(points, p => Assert.Equal(2, p.Y, 9));
        }

        [Fact]
        public void InsertOneGravityPoint_MarksTheSelectedFloorsCommonCentreOfMass()
        {
            var point = Assert.Single(Insert("cInsertOneGravityPoint"));

            // (5 × 40 + 11 × 8) / 48
            Assert.Equal(6, point.X, 9);
            Assert.Equal(2, point.Y, 9);
        }

        [Fact]
        public void InsertOneGravityPoint_LoadsTheFamilyFromTheInstalledLibrary()
        {
            var point = Assert.Single(Insert("cInsertOneGravityPoint", familyInProject: false));

            Assert.Equal(6, point.X, 9);
        }
    }
}
