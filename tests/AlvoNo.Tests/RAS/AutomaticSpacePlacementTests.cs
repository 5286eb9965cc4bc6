using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class AutomaticSpacePlacementTests
    {
        [Fact]
        public void AutomaticalyPlaceSpace_AddsASpaceForEveryRoomWithItsNameAndNumber()
        {
            var model = new RasModel();
            var office = model.Document.Create.NewRoom(model.Level0, new UV(5, 5));
            office.Name = "Office";
            office.Number = "101";
            var store = model.Document.Create.NewRoom(model.Level0, new UV(15, 5));
            store.Name = "Store";
            store.Number = "102";
            Result cancelled, result;
            using (new DialogScript(summary => DialogScript.Click(summary, "Cancel")))
                cancelled = model.Run("CommandAutomaticalyPlaceSpace");
            // Cancelling the summary rolls the transaction back: no space stays.
            bool noneKept = model.All<Space>().Count == 0;
            using (new DialogScript(summary => DialogScript.Click(summary, "OK")))
                result = model.Run("CommandAutomaticalyPlaceSpace");

            var spaces = model.All<Space>().OrderBy(s => s.Number).ToList();
            Assert.Equal(Result.Cancelled, cancelled);
            Assert.True(noneKept);
            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { "101", "102" }, spaces.Select(s => s.Number));
            Assert.Equal(new[] { "Office", "Store" }, spaces.Select(s => s.Name));
            Assert.Equal(new[] { office.Id, store.Id }, spaces.Select(s => s.Room.Id));
        }
    }
}
