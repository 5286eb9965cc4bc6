using System.Collections.Generic;
using System.Linq;
using AlvoNo.Tests.SmartFloors;
using Autodesk.Revit.DB;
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

        [Fact]
        public void InsertGravityPoints_LoadsTheGravityPointFamilyFromTheLibrary()
        {
            // A project without the family: the 10 x 10 x 1 ft slab is selected.
            var model = new SupportModel();
            model.UiApp.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { model.Floor.Id });
            var shown = new List<string>();
            var stop = SmartFloorsModel.AnswerMessageBoxes(shown);
            try
            {
                Assert.Equal(Result.Succeeded, model.Run("cInsertGravityPoints"));
            }
            finally
            {
                stop();
            }

            Assert.Empty(shown);
            var point = Assert.Single(new FilteredElementCollector(model.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>());
            Assert.Equal("M_Gravity_Center", point.Symbol.Family.Name);
            Assert.True(((LocationPoint)point.Location).Point.IsAlmostEqualTo(new XYZ(5, 5, -0.5), 1e-9));
        }
    }
}
