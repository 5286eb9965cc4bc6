using System.Collections.Generic;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlvoNo.Tests.RAS
{
    /// <summary>
    /// A stand-in model for the RAS jobs: levels at 0 and 10 ft (and a roof level at 20 ft), one
    /// phase, a floor plan of the lower level in that phase, and two 10 × 10 ft areas enclosed on
    /// each of the two levels (x 0..10 and 10..20, y 0..10).
    /// </summary>
    internal sealed class RasModel
    {
        public RasModel()
        {
            // The add-in's user data folder, as its Core sets it up (another add-in may have set
            // its own before).
            ConfigAppDomain.InitAppDomain("en", AlvoNo.Revit.RAS.Properties.Resources.ApplicationData_ProductF18,
                AlvoNo.Revit.RAS.Properties.Resources.ApplicationData_SubProductF18, "");
            Document = new Document();
            Phase = new Phase(Document, "New Construction");
            Level0 = new Level(Document, 0) { Name = "Level 0" };
            Level1 = new Level(Document, 10) { Name = "Level 1" };
            Roof = new Level(Document, 20) { Name = "Roof" };
            Plan = new ViewPlan(Document, ViewType.FloorPlan, Level0) { Name = "Level 0" };
            Plan.AddParameter("Phase", StorageType.ElementId, Phase.Id, BuiltInParameter.VIEW_PHASE);
            Document.ActiveView = Plan;
            foreach (var level in new[] { Level0, Level1 })
            {
                Document.BoundaryRegions.Add(new KeyValuePair<ElementId, IList<Curve>>(level.Id, Square(0, level.Elevation)));
                Document.BoundaryRegions.Add(new KeyValuePair<ElementId, IList<Curve>>(level.Id, Square(10, level.Elevation)));
            }
            UiDocument = new UIDocument(Document);
            UiApp = new UIApplication(new RevitApplication()) { ActiveUIDocument = UiDocument };
        }

        public Document Document { get; }
        public Phase Phase { get; }
        public Level Level0 { get; }
        public Level Level1 { get; }
        public Level Roof { get; }
        public ViewPlan Plan { get; }
        public UIDocument UiDocument { get; }
        public UIApplication UiApp { get; }

        /// <summary>The user's next clicks.</summary>
        public Queue<object> Picks => UiDocument.Selection.Picks;

        /// <summary>Runs the job of the action behind the licence check, as its command would.</summary>
        public Result Run(string action)
        {
            var core = new AlvoNo.Revit.RAS.Core.Core { uiApp = UiApp, action = action, actionParam = "" };
            core.StartProtected();
            return core.Result;
        }

        public List<T> All<T>() where T : Element
        {
            var list = new List<T>();
            foreach (var e in new FilteredElementCollector(Document))
                if (e is T t) list.Add(t);
            return list;
        }

        /// <summary>The add-in's user data file of the name (where its settings are saved).</summary>
        public static string UserFile(string name) => ApplicationData.GetFilePath(name);

        private static IList<Curve> Square(double x, double z) => new List<Curve>
        {
            Line.CreateBound(new XYZ(x, 0, z), new XYZ(x + 10, 0, z)),
            Line.CreateBound(new XYZ(x + 10, 0, z), new XYZ(x + 10, 10, z)),
            Line.CreateBound(new XYZ(x + 10, 10, z), new XYZ(x, 10, z)),
            Line.CreateBound(new XYZ(x, 10, z), new XYZ(x, 0, z)),
        };
    }
}
