using AlvoNo.Tests.SmartFloors;
using Autodesk.Revit.UI;
using Xunit;
using SmartFloorsByRoom = AlvoNo.Tests.SmartFloors.ByRoomTests;

namespace AlvoNo.Tests.FloorPanelLayout
{
    public class ByRoomTests
    {
        [Fact]
        public void PlaceFloor_OpensSmartFloorsRoomBrowserWhosePlaceButtonPlacesTheFloorByTheRules()
        {
            using var model = new SmartFloorsModel();
            model.AddRoomInWalls(20);
            var core = new AlvoNo.FloorPanelLayout.Core.Core { uiApp = model.UiApp, action = "cPlaceFloor", TransactionName = "Place", actionParam = "" };

            core.StartProtected();
            SmartFloorsByRoom.SaveRules(model);
            SmartFloorsByRoom.ClickForAllRows("buttonPlaceFloors");

            Assert.Equal(Result.Succeeded, core.Result);
            var floor = Assert.Single(SmartFloorsByRoom.Floors(model));
            Assert.Equal(new[] { 0.5, 19.5 }, SmartFloorsByRoom.Xs(floor));
        }
    }
}
