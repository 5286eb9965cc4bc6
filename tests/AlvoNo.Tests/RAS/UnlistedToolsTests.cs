using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class UnlistedToolsTests
    {
        [Fact]
        public void InsertAreasFromDefault_AddsAnAreaInEachRoomOfTheAreaPlansLevel()
        {
            var model = new RasModel();
            var plan = new ViewPlan(model.Document, ViewType.AreaPlan, model.Level0) { AreaScheme = new AreaScheme(model.Document, "Rentable", false) };
            model.Document.ActiveView = plan;
            model.Document.Create.NewRoom(model.Level0, new UV(5, 5));
            model.Document.Create.NewRoom(model.Level0, new UV(15, 5));
            model.Document.Create.NewRoom(model.Level1, new UV(5, 5));
            Result result;
            using (new DialogScript())
                result = model.Run("InsertAreasFromDefault");

            var areas = model.All<Area>();
            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(2, areas.Count);
            Assert.All(areas, a => Assert.Equal(model.Level0.Id, a.LevelId));
        }

        [Fact]
        public void InsertAreasFromDefault_EndsWithNoAreaWhenTheUserKeepsAnotherBoundarySetting()
        {
            var model = new RasModel();
            var plan = new ViewPlan(model.Document, ViewType.AreaPlan, model.Level0) { AreaScheme = new AreaScheme(model.Document, "Rentable", false) };
            model.Document.ActiveView = plan;
            // Boundaries at the wall centres, not at their finish faces.
            model.Document.SpatialElementBoundaryLocation = (SpatialElementBoundaryLocation)1;
            model.Document.Create.NewRoom(model.Level0, new UV(5, 5));
            var script = new DialogScript(computation => DialogScript.Click(computation, "No"));
            Result result;
            using (script)
                result = model.Run("InsertAreasFromDefault");

            Assert.Equal(Result.Succeeded, result);
            Assert.Empty(model.All<Area>());
            Assert.Single(script.Shown);
        }

        [Fact]
        public void GeneralParameter_GivesTheTablesCategoryTheParametersOfItsColumns()
        {
            var model = new RasModel();
            model.UiApp.Application.SharedParametersFilename = "user-shared-parameters.txt";
            var room = model.Document.Create.NewRoom(model.Level0, new UV(5, 5));
            Result result;
            using (new DialogScript(form => DialogScript.Click(form, "buttonOk")))
                result = model.Run("GeneralParameter");
            System.IO.File.Delete(RasModel.UserFile("T4R_SharedParameters.txt"));

            Assert.Equal(Result.Succeeded, result);
            Assert.True(room.LookupParameter("HVAC ID").IsShared);
        }

        [Fact]
        public void SolidSolidCut_TheSecondPickedSolidCutsTheFirst()
        {
            var model = new RasModel();
            var cut = new FamilyInstance(model.Document, BuiltInCategory.OST_GenericModel, new XYZ(0, 0, 0));
            var cutting = new FamilyInstance(model.Document, BuiltInCategory.OST_GenericModel, new XYZ(1, 0, 0));
            model.Picks.Enqueue(cut);
            model.Picks.Enqueue(cutting);

            Assert.Equal(Result.Succeeded, model.Run("SolidSolidCut"));
            Assert.Contains(System.Tuple.Create(model.Document, cutting.Id, cut.Id), SolidSolidCutUtils.Cuts);
        }
    }
}
