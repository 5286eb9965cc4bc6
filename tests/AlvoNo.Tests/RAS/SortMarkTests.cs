using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class SortMarkTests
    {
        [Fact]
        public void SortMark_NumbersTheSelectedRoomsTopToBottomThenLeftToRight()
        {
            var model = new RasModel();
            var rooms = new[] { new UV(15, 5), new UV(5, 5), new UV(5, 15) }.Select(p =>
            {
                var room = model.Document.Create.NewRoom(model.Level0, p);
                room.AddParameter("SortMark", StorageType.String, "");
                return room;
            }).ToList();
            var unselected = model.Document.Create.NewRoom(model.Level0, new UV(1, 1));
            unselected.AddParameter("SortMark", StorageType.String, "");
            model.UiDocument.Selection.SetElementIds(rooms.Select(r => r.Id).ToList());

            Assert.Equal(Result.Succeeded, model.Run("SortMark"));

            Assert.Equal(new[] { "3", "2", "1" }, rooms.Select(r => r.LookupParameter("SortMark").AsString()));
            Assert.Equal("", unselected.LookupParameter("SortMark").AsString());
        }
    }
}
