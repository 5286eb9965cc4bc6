using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlvoNo.Revit.RAS.Forms;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class RoomPlacementTests
    {
        private const double FeetPerMm = 1 / 304.8;

        [Fact]
        public void RoomPlacementConfiguration_SavesTheOffsetsAndHeightTyped()
        {
            var model = new RasModel();
            File.Delete(RasModel.UserFile("RoomPlacementConfiguration.xml"));
            Result result;
            using (new DialogScript(form =>
            {
                var grid = DialogScript.Find<DataGridView>(form, "dataGridViewParameters");
                grid.Rows[2].Cells["Value"].Value = "500";
                grid.Rows[3].Cells["Value"].Value = "100";
                grid.Rows[4].Cells["Value"].Value = "3000";
                DialogScript.Click(form, "buttonOk");
            }))
                result = model.Run("RoomPlacementConfiguration");
            var saved = (RoomSpaceConfigurationMembers)ApplicationData.DeserializeXml(typeof(RoomSpaceConfigurationMembers), "RoomPlacementConfiguration.xml");
            File.Delete(RasModel.UserFile("RoomPlacementConfiguration.xml"));

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(500 * FeetPerMm, saved.LimitOffset, 6);
            Assert.Equal(100 * FeetPerMm, saved.BaseOffset, 6);
            Assert.Equal(3000 * FeetPerMm, saved.DefaultHeight, 6);
        }

        [Fact]
        public void PlaceRooms_AddsARoomOfTheChosenTypeRowAtEachPickedPoint()
        {
            var model = new RasModel();
            ApplicationData.SerializeXml(new RoomSpaceConfigurationMembers(0, 0.5, 10.5), "RoomPlacementConfiguration.xml");
            model.UiApp.Application.SharedParametersFilename = "user-shared-parameters.txt";
            model.Picks.Enqueue(new XYZ(5, 5, 0));
            Result result;
            using (new DialogScript(
                regionPrompt => DialogScript.Click(regionPrompt, "OK"),
                types => { SelectRow(types, 0); DialogScript.Click(types, "buttonCreateProjectParameters"); },
                types => { model.Picks.Enqueue(new XYZ(15, 5, 0)); SelectRow(types, 1); DialogScript.Click(types, "buttonCreateProjectParameters"); },
                types => DialogScript.Click(types, "buttonOk")))
                result = model.Run("PlaceRooms");
            File.Delete(RasModel.UserFile("RoomPlacementConfiguration.xml"));
            File.Delete(RasModel.UserFile("T4R_SharedParameters.txt"));

            var rooms = model.All<Room>().OrderBy(r => r.Number).ToList();
            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { "101", "102" }, rooms.Select(r => r.Number));
            Assert.Equal(new[] { "Office", "Meeting Room" }, rooms.Select(r => r.Name));
            Assert.All(rooms, r => Assert.Equal(0.5, r.BaseOffset, 6));
            Assert.All(rooms, r => Assert.Equal(100, r.Area, 6));
            // The table's "HVAC ID" column is no room parameter: it is made a shared parameter bound to rooms.
            Assert.Equal(new[] { "OF", "MR" }, rooms.Select(r => r.LookupParameter("HVAC ID").AsString()));
            Assert.All(rooms, r => Assert.True(r.LookupParameter("HVAC ID").IsShared));
            Assert.Equal("user-shared-parameters.txt", model.UiApp.Application.SharedParametersFilename);
        }

        [Fact]
        public void PlaceRooms_GoesOnInTheLevelsViewItSwitchedTo()
        {
            var model = new RasModel();
            ApplicationData.SerializeXml(new RoomSpaceConfigurationMembers(0, 0.5, 10.5), "RoomPlacementConfiguration.xml");
            model.Picks.Enqueue(new XYZ(5, 5, 0));
            Result result;
            var script = new DialogScript(
                regionPrompt => DialogScript.Click(regionPrompt, "OK"),
                types =>
                {
                    // As the configuration's "go to the level's view" leaves it for the next placement.
                    ((InsertRoomsDataReaderForm)types).GoToLevelView = true;
                    ((InsertRoomsDataReaderForm)types).insertionLevel = model.Level0;
                    SelectRow(types, 0);
                    DialogScript.Click(types, "buttonCreateProjectParameters");
                },
                types => DialogScript.Click(types, "buttonOk"));
            using (script)
                result = model.Run("PlaceRooms");
            File.Delete(RasModel.UserFile("RoomPlacementConfiguration.xml"));
            File.Delete(RasModel.UserFile("T4R_SharedParameters.txt"));

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { "Office" }, model.All<Room>().Select(r => r.Name));
            // The command ends in the transaction it started again after the switch: no error is shown.
            Assert.Equal(3, script.Shown.Count);
        }

        private static void SelectRow(Form form, int index)
        {
            var grid = DialogScript.Find<DataGridView>(form, "dataGridView");
            grid.ClearSelection();
            grid.Rows[index].Selected = true;
        }
    }
}
