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
    }
}
