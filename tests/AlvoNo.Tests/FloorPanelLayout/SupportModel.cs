using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlvoNo.Tests.FloorPanelLayout
{
    /// <summary>
    /// A small stand-in model: a slab (top at 0; by default 10 x 10 ft, 1 ft thick) and structural
    /// walls under it.
    /// </summary>
    internal class SupportModel
    {
        public SupportModel(double width = 10, double depth = 10, double thickness = 1.0)
        {
            Document = new Document();
            UiApp = new UIApplication(new RevitApplication()) { ActiveUIDocument = new UIDocument(Document) };
            Level = new Level(Document, 0) { Name = "Level 1" };
            FloorType = new FloorType(Document, "Slab", thickness);
            Floor = new Floor(Document, Rectangle(width, depth), thickness) { LevelId = Level.Id, TypeId = FloorType.Id };
            WallType = new WallType(Document, WallKind.Basic, 0.5);
        }

        public Level Level { get; }
        public FloorType FloorType { get; }

        public static CurveLoop Rectangle(double width, double depth)
        {
            var corners = new[] { new XYZ(0, 0, 0), new XYZ(width, 0, 0), new XYZ(width, depth, 0), new XYZ(0, depth, 0) };
            var loop = new CurveLoop();
            for (int i = 0; i < 4; i++)
                loop.Append(Line.CreateBound(corners[i], corners[(i + 1) % 4]));
            return loop;
        }

        public Document Document { get; }
        public UIApplication UiApp { get; }
        public Floor Floor { get; }
        public WallType WallType { get; }
        public Queue<object> Picks => UiApp.ActiveUIDocument.Selection.Picks;

        public Wall AddWall(double x0, double y0, double x1, double y1) =>
            new Wall(Document, Line.CreateBound(new XYZ(x0, y0, -1), new XYZ(x1, y1, -1)), WallType, true);

        /// <summary>Runs the action through the Core, as a command does once the licence is granted.</summary>
        public Result Run(string action, params object[] picks)
        {
            foreach (var pick in picks)
                Picks.Enqueue(pick);
            var core = new AlvoNo.FloorPanelLayout.Core.Core { uiApp = UiApp, action = action, TransactionName = action, actionParam = "" };
            core.StartProtected();
            return core.Result;
        }
    }
}
