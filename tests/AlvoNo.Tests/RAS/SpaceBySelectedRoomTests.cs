using System.IO;
using System.Windows.Forms;
using AlvoNo.Revit.RAS.Forms;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class SpaceBySelectedRoomTests
    {
        [Fact]
        public void SpacePlacementConfiguration_SavesTheDefaultHeightTyped()
        {
            var model = new RasModel();
            File.Delete(RasModel.UserFile("SpacePlacementConfiguration.xml"));
            Result result;
            using (new DialogScript(form =>
            {
                DialogScript.Find<DataGridView>(form, "dataGridViewParameters").Rows[4].Cells["Value"].Value = "3000";
                DialogScript.Click(form, "buttonOk");
            }))
                result = model.Run("SpacePlacementConfiguration");
            var saved = (RoomSpaceConfigurationMembers)ApplicationData.DeserializeXml(typeof(RoomSpaceConfigurationMembers), "SpacePlacementConfiguration.xml");
            File.Delete(RasModel.UserFile("SpacePlacementConfiguration.xml"));

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(3000 / 304.8, saved.DefaultHeight, 6);
        }

        [Fact]
        public void PlaceSpaceBySelectedRoom_AddsASpaceForThePickedRoom()
        {
            var model = new RasModel();
            var office = model.Document.Create.NewRoom(model.Level0, new UV(5, 5));
            office.Name = "Office";
            office.Number = "101";
            model.Document.Create.NewRoom(model.Level0, new UV(15, 5));
            model.Picks.Enqueue(office);
            Result result;
            using (new DialogScript(pickPrompt => DialogScript.Click(pickPrompt, "OK"), summary => DialogScript.Click(summary, "OK")))
                result = model.Run("PlaceSpaceBySelectedRoom");

            var space = Assert.Single(model.All<Space>());
            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(office.Id, space.Room.Id);
            Assert.Equal("Office", space.Name);
            Assert.Equal("101", space.Number);
        }
    }
}
