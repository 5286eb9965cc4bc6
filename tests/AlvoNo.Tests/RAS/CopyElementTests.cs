using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class CopyElementTests
    {
        [Fact]
        public void CopyElementRoom_PlacesACopyOfThePickedRoomAtAPickedPointInsideTheWallsOnly()
        {
            var model = new RasModel();
            AlvoNo.Utilities.AppDomainUtils.ApplicationData.SerializeXml(new AlvoNo.Revit.RAS.Forms.RoomSpaceConfigurationMembers(0, 0, 10), "RoomPlacementConfiguration.xml");
            var source = model.Document.Create.NewRoom(model.Level0, new UV(5, 5));
            source.Name = "Office";
            source.LookupParameter("Comments").Set("north side");
            model.Picks.Enqueue(source);
            model.Picks.Enqueue(new XYZ(15, 5, 0));
            model.Picks.Enqueue(new XYZ(50, 50, 0));
            Result result;
            using (new DialogScript(
                pickSource => DialogScript.Click(pickSource, "OK"),
                noBoundary => DialogScript.Click(noBoundary, "OK"),
                apply => DialogScript.Click(apply, "Yes")))
                result = model.Run("CommandCopyElementRoom");
            System.IO.File.Delete(RasModel.UserFile("RoomPlacementConfiguration.xml"));

            var copy = Assert.Single(model.All<Room>(), r => r.Id != source.Id);
            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(model.Level0.Id, copy.LevelId);
            Assert.Equal(model.Level1.Id, copy.UpperLimit.Id);
            Assert.Equal(15, ((LocationPoint)copy.Location).Point.X, 6);
            Assert.Equal("Office", copy.Name);
            Assert.Equal("north side", copy.LookupParameter("Comments").AsString());
        }

        [Fact]
        public void CopyElementRoom_TakesTheFloorAboveAsLimitButNotThroughTheEmptyCornerOfItsLShape()
        {
            var model = new RasModel();
            AlvoNo.Utilities.AppDomainUtils.ApplicationData.SerializeXml(new AlvoNo.Revit.RAS.Forms.RoomSpaceConfigurationMembers(0, 0, 10), "RoomPlacementConfiguration.xml");
            // An L-shaped slab on the roof level over x 0..20, y 0..20, its corner x 10..20, y 0..10 left open.
            var outline = new CurveLoop();
            var corners = new[] { new XYZ(0, 0, 0), new XYZ(10, 0, 0), new XYZ(10, 10, 0), new XYZ(20, 10, 0), new XYZ(20, 20, 0), new XYZ(0, 20, 0) };
            for (int i = 0; i < corners.Length; i++)
                outline.Append(Line.CreateBound(corners[i], corners[(i + 1) % corners.Length]));
            Floor.Create(model.Document, new[] { outline }, ElementId.InvalidElementId, model.Roof.Id);
            var source = model.Document.Create.NewRoom(model.Level1, new UV(15, 5));
            source.LimitOffset = 5;
            model.Picks.Enqueue(source);
            model.Picks.Enqueue(new XYZ(5, 5, 0));
            model.Picks.Enqueue(new XYZ(15, 5, 0));
            model.Picks.Enqueue(new XYZ(50, 50, 0));
            using (new DialogScript(
                pickSource => DialogScript.Click(pickSource, "OK"),
                noBoundary => DialogScript.Click(noBoundary, "OK"),
                apply => DialogScript.Click(apply, "Yes")))
                model.Run("CommandCopyElementRoom");
            System.IO.File.Delete(RasModel.UserFile("RoomPlacementConfiguration.xml"));

            var copies = model.All<Room>().Where(r => r.LevelId == model.Level0.Id).OrderBy(r => ((LocationPoint)r.Location).Point.X).ToList();
            Assert.Equal(new[] { model.Roof.Id, model.Level1.Id }, copies.Select(r => r.UpperLimit.Id));
        }
    }
}
