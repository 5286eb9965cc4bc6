using System.Collections.Generic;
using System.Linq;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Revit.SmartFloors.ExternalCommands;
using AlvoNo.Revit.SmartFloors.Functions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.SmartFloors
{
    public class PanelGroupTests
    {
        [Fact]
        public void ChangeSupport_StretchesThePanelOntoTheNewSupportLessItsBearing()
        {
            using var model = new SmartFloorsModel();
            var panel = model.AddPanel(0, 0, 1.2, 6, new XYZ(0, 0, 0), new XYZ(10, 0, 0),
                new EndSupport { endSupportX1 = 0, endSupportY1 = 6, endSupportX2 = 10, endSupportY2 = 6, endSupportOffset = 0.1 });
            var newSupport = model.AddWall(new XYZ(-2, -1, 0), new XYZ(12, -1, 0), 1);
            model.UiApp.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { panel.Id });
            model.UiApp.ActiveUIDocument.Selection.Picks.Enqueue(newSupport);
            var shown = new List<string>();
            var stop = SmartFloorsModel.AnswerMessageBoxes(shown);

            string message = null;
            var result = ExternalCommandChangeSupport.EditSmartExecute(model.UiApp, ref message, null);
            stop();

            Assert.Equal(Result.Succeeded, result);
            Assert.False(panel.IsValidObject);
            var smartFloor = Assert.Single(GeneralSmartFloorFuctions.GetExistingSmartFloors(model.Document));
            Assert.Equal(newSupport.Id.Value, smartFloor.baseSupport.baseSupportId);
            Assert.Equal(6.6, smartFloor.floorGeneralInformation.floorLength, 9);
            var floor = (Floor)model.Document.GetElement(new ElementId(smartFloor.floorGeneralInformation.smartFloorId));
            var ys = AlvoNo.ElementUtils.FloorUtils.GetFloorBoundaryCurves(floor).Select(c => System.Math.Round(c.GetEndPoint(0).Y, 9)).Distinct().OrderBy(y => y);
            // The new wall's face is at y = -0.5; the panel rests 0.1 on it.
            Assert.Equal(new[] { -0.6, 6.0 }, ys);
        }
    }
}
