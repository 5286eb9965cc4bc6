using System.Collections.Generic;
using System.Linq;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Revit.SmartFloors.Functions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.SmartFloors
{
    public class PanelGroupTests
    {
        private static void Click(System.Windows.Forms.Form form, string name) =>
            ((System.Windows.Forms.Button)form.Controls.Find(name, true).Single()).PerformClick();

        // A room 4800 mm wide between its side walls and 20 ft between its bearing walls; its
        // four walls picked in the Smart Floors dialog and a group of 1200 mm panels inserted.
        internal static (Result Result, List<string> Messages, Wall EndWall) InsertGroup(SmartFloorsModel model, string panelWidth = "1200")
        {
            double width = 4800 / 304.8;
            var baseWall = model.AddWall(new XYZ(-0.5, -0.5, 0), new XYZ(width + 0.5, -0.5, 0), 1);
            var endWall = model.AddWall(new XYZ(-0.5, 20.5, 0), new XYZ(width + 0.5, 20.5, 0), 1);
            var beginWall = model.AddWall(new XYZ(-0.5, -0.5, 0), new XYZ(-0.5, 20.5, 0), 1);
            var lastWall = model.AddWall(new XYZ(width + 0.5, -0.5, 0), new XYZ(width + 0.5, 20.5, 0), 1);
            foreach (var wall in new[] { baseWall, endWall, beginWall, lastWall })
                model.UiApp.ActiveUIDocument.Selection.Picks.Enqueue(wall);
            var shown = new List<string>();
            var stopBoxes = SmartFloorsModel.AnswerMessageBoxes(shown);
            var stop = SmartFloorsModel.DriveEachShowing<AlvoNo.Revit.SmartFloors.Forms.InsertSmartFloorsForm>(
                form => Click(form, "buttonBaseSupport"),
                form => Click(form, "buttonEndSupport"),
                form => Click(form, "buttonBaseDirection"),
                form => Click(form, "buttonEndPoint"),
                form =>
                {
                    form.textBoxSmartFloorGroupId.Text = "Group A";
                    form.textBoxWidth.Text = panelWidth;
                    Click(form, "buttonCreate");
                    Click(form, "buttonOk");
                });

            var result = model.Run("InsertFloors");
            stop();
            stopBoxes();
            return (result, shown, endWall);
        }

        private static List<Curve> Outline(Floor floor) => AlvoNo.ElementUtils.FloorUtils.GetFloorBoundaryCurves(floor);

        [Fact]
        public void InsertFloors_LaysPanelsBetweenThePickedSupports()
        {
            using var model = new SmartFloorsModel();

            var (result, shown, _) = InsertGroup(model);

            Assert.Empty(shown);
            Assert.Equal(Result.Succeeded, result);
            var panels = GeneralSmartFloorFuctions.GetExistingSmartFloors(model.Document);
            Assert.Equal(4, panels.Count);
            Assert.All(panels, p => Assert.Equal("Group A", p.floorGeneralInformation.groupName));
            var floors = new FilteredElementCollector(model.Document).OfClass(typeof(Floor)).Cast<Floor>().ToList();
            Assert.Equal(4, floors.Count);
            var xs = floors.Select(f => Outline(f).Min(c => c.GetEndPoint(0).X) * 304.8).OrderBy(x => x);
            Assert.Equal(new[] { 0.0, 1200, 2400, 3600 }, xs.Select(x => System.Math.Round(x, 3)));
            Assert.All(floors, f => Assert.Equal(20, Outline(f).Max(c => c.GetEndPoint(0).Y) - Outline(f).Min(c => c.GetEndPoint(0).Y), 6));
        }

        [Fact]
        public void InsertFloors_ReadsAWidthTypedWithADecimalComma()
        {
            using var model = new SmartFloorsModel();

            var (result, shown, _) = InsertGroup(model, "1200,0");

            Assert.Empty(shown);
            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(4, GeneralSmartFloorFuctions.GetExistingSmartFloors(model.Document).Count);
        }

        [Fact]
        public void InsertFloors_PickingANonSupportOrATimberBeamGetsTheCodesMessage()
        {
            using var model = new SmartFloorsModel();
            var box = new FamilyInstance(model.Document, BuiltInCategory.OST_GenericModel, new XYZ(1, 1, 0));
            var timberBeam = new FamilyInstance(model.Document, null, Line.CreateBound(new XYZ(0, 0, 0), new XYZ(9, 0, 0)), BuiltInCategory.OST_StructuralFraming)
                { StructuralMaterialType = Autodesk.Revit.DB.Structure.StructuralMaterialType.Wood };
            model.UiApp.ActiveUIDocument.Selection.Picks.Enqueue(box);
            model.UiApp.ActiveUIDocument.Selection.Picks.Enqueue(timberBeam);
            var shown = new List<string>();
            var stopBoxes = SmartFloorsModel.AnswerMessageBoxes(shown);
            var stop = SmartFloorsModel.DriveEachShowing<AlvoNo.Revit.SmartFloors.Forms.InsertSmartFloorsForm>(
                form => Click(form, "buttonBaseSupport"),
                form => form.Close());

            model.Run("InsertFloors");
            stop();
            stopBoxes();

            // The add-in's own texts of messageLocationLineNoRetireved and messageBeamInfo.
            Assert.Equal(new[] { "Grid line no location fond", "Long beam {0} s {1}" }, shown);
            Assert.Empty(new FilteredElementCollector(model.Document).OfClass(typeof(Floor)));
        }

        [Fact]
        public void Update_RelaysTheGroupWhenItsEndSupportMoved()
        {
            using var model = new SmartFloorsModel();
            var (_, _, endWall) = InsertGroup(model);
            var line = ((LocationCurve)endWall.Location).Curve;
            ((LocationCurve)endWall.Location).Curve = Line.CreateBound(line.GetEndPoint(0) + new XYZ(0, 2, 0), line.GetEndPoint(1) + new XYZ(0, 2, 0));
            var shown = new List<string>();
            var stopBoxes = SmartFloorsModel.AnswerMessageBoxes(shown);

            var result = model.Run("Update");
            stopBoxes();

            Assert.Equal(Result.Succeeded, result);
            var floors = new FilteredElementCollector(model.Document).OfClass(typeof(Floor)).Cast<Floor>().ToList();
            Assert.Equal(4, floors.Count);
            Assert.All(floors, f => Assert.Equal(22, Outline(f).Max(c => c.GetEndPoint(0).Y) - Outline(f).Min(c => c.GetEndPoint(0).Y), 6));
            Assert.Equal(4, GeneralSmartFloorFuctions.GetExistingSmartFloors(model.Document).Count);
        }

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

            var result = model.Run("CommandChangeSupport");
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
