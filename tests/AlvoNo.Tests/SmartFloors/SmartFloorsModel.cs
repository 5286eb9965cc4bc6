using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlvoNo.ElementUtils.ExtensibleStorageUtils;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Utilities.SerializationUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlvoNo.Tests.SmartFloors
{
    /// <summary>
    /// A small stand-in model for the Smart Floors jobs: one level at 0 with its floor plan open, a 0.5 ft floor type, and
    /// the user's AppData folder (where the Core puts the add-in's settings) moved to a throw-away folder.
    /// </summary>
    public sealed class SmartFloorsModel : IDisposable
    {
        private readonly string _appData = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "AlvoNoTests_" + Guid.NewGuid().ToString("N"));
        private readonly string _userConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public SmartFloorsModel()
        {
            // Mono finds the user's AppData folder here.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _appData);
            Document = new Document();
            UiApp = new UIApplication(new RevitApplication()) { ActiveUIDocument = new UIDocument(Document) };
            Level = new Level(Document, 0) { Name = "Level 1" };
            FloorType = new FloorType(Document, "Hollow core 150", 0.5);
            Document.ActiveView = new Autodesk.Revit.DB.View(Document, ViewType.FloorPlan, Level) { Name = "Level 1" };
        }

        public Document Document { get; }
        public UIApplication UiApp { get; }
        public Level Level { get; }
        public FloorType FloorType { get; }

        public void Dispose()
        {
            if (System.IO.Directory.Exists(_appData))
                System.IO.Directory.Delete(_appData, true);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _userConfig);
        }

        /// <summary>Runs the job of the action behind the licence check, as its command would.</summary>
        public Result Run(string action)
        {
            var core = new AlvoNo.Revit.SmartFloors.Core.Core { uiApp = UiApp, action = action, actionParam = "" };
            core.StartProtected();
            return core.Result;
        }

        /// <summary>A rectangular panel carrying smart floor data with the given base support line.</summary>
        public Floor AddPanel(double x0, double y0, double x1, double y1, XYZ baseStart, XYZ baseEnd, EndSupport endSupport = null)
        {
            var corners = new[] { new XYZ(x0, y0, 0), new XYZ(x1, y0, 0), new XYZ(x1, y1, 0), new XYZ(x0, y1, 0) };
            var loop = CurveLoop.Create(corners.Select((c, i) => (Curve)Line.CreateBound(c, corners[(i + 1) % 4])).ToList());
            var floor = Floor.Create(Document, new List<CurveLoop> { loop }, FloorType.Id, Level.Id);
            var smartFloor = new SmartFloor(new FloorGeneralInformation(false, floor.Id.Value, Level.Name, x1 - x0, y1 - y0, 0, "Group 1", false, 1))
            {
                baseSupport = new BaseSupport { baseSupportX1 = baseStart.X, baseSupportY1 = baseStart.Y, baseSupportX2 = baseEnd.X, baseSupportY2 = baseEnd.Y, baseSupportOffset = 0.1 },
                endSupport = endSupport,
            };
            floor.SetStringSchemaEntity(Serializer.SerializeXml(smartFloor), GlobalParameters.SchemaName, GlobalParameters.SchemaGuid, GlobalParameters.SchemaField);
            return floor;
        }

        /// <summary>A straight exterior wall of the given width, 10 ft high from 5 ft below the level.</summary>
        public Wall AddWall(XYZ start, XYZ end, double width)
        {
            var wallType = new WallType(Document, WallKind.Basic, width) { Name = "Concrete " + width };
            wallType.AddParameter("Width", StorageType.Double, width, BuiltInParameter.WALL_ATTR_WIDTH_PARAM, isReadOnly: true);
            wallType.AddParameter("Function", StorageType.Integer, 1, BuiltInParameter.FUNCTION_PARAM); // exterior
            var wall = new Wall(Document, Line.CreateBound(start, end), wallType, true) { LevelId = Level.Id, Name = wallType.Name };
            wall.AddParameter("Unconnected Height", StorageType.Double, 10.0, BuiltInParameter.WALL_USER_HEIGHT_PARAM);
            wall.AddParameter("Base Offset", StorageType.Double, -5.0, BuiltInParameter.WALL_BASE_OFFSET);
            return wall;
        }

        /// <summary>
        /// A room of the level inside four walls 1 ft thick centred on the square 0..size: its
        /// boundary runs on the walls' inner faces.
        /// </summary>
        public Autodesk.Revit.DB.Architecture.Room AddRoomInWalls(double size)
        {
            var centres = new[] { new XYZ(0, 0, 0), new XYZ(size, 0, 0), new XYZ(size, size, 0), new XYZ(0, size, 0) };
            var faces = new[] { new XYZ(0.5, 0.5, 0), new XYZ(size - 0.5, 0.5, 0), new XYZ(size - 0.5, size - 0.5, 0), new XYZ(0.5, size - 0.5, 0) };
            for (int i = 0; i < 4; i++)
                AddWall(centres[i], centres[(i + 1) % 4], 1);
            Document.BoundaryRegions.Add(new KeyValuePair<ElementId, IList<Curve>>(Level.Id,
                Enumerable.Range(0, 4).Select(i => (Curve)Line.CreateBound(faces[i], faces[(i + 1) % 4])).ToList()));
            return Document.Create.NewRoom(Level, new UV(size / 2, size / 2));
        }

        /// <summary>Loads a void-spacing family (a placeholder family file) into the project.</summary>
        public FamilySymbol LoadVoidFamily(string name)
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), name + ".rfa");
            System.IO.File.WriteAllLines(file, new[] { "Category=OST_GenericModel", "FamilyParameter=FAMILY_STRUCT_MATERIAL_TYPE:Integer:2", "InstanceParameter=Length:Double" });
            Document.LoadFamilySymbol(file, name, out FamilySymbol symbol);
            System.IO.File.Delete(file);
            return symbol;
        }

        /// <summary>Drives the next shown form of type T as the user would.</summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            void Handler(object sender, EventArgs e)
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                Application.Idle -= Handler;
                act(form);
            }
            Application.Idle += Handler;
        }

        /// <summary>
        /// Drives a form shown again and again (a pick loop): each showing gets the next step;
        /// returns what stops the driving.
        /// </summary>
        public static Action DriveEachShowing<T>(params Action<T>[] steps) where T : Form
        {
            int next = 0;
            var acted = new HashSet<Form>();
            void Handler(object sender, EventArgs e)
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null || acted.Contains(form)) return;
                acted.Add(form);
                // Each new showing is seen by the form turning visible again.
                void Hidden(object s, EventArgs a)
                {
                    if (form.Visible) return;
                    form.VisibleChanged -= Hidden;
                    acted.Remove(form);
                }
                form.VisibleChanged += Hidden;
                if (next < steps.Length)
                    steps[next++](form);
                else
                    form.Close(); // shown once more than the test expected: the user closes it
            }
            Application.Idle += Handler;
            return () => Application.Idle -= Handler;
        }

        /// <summary>Answers every message box shown until stopped with OK, noting its message.</summary>
        public static Action AnswerMessageBoxes(List<string> shown)
        {
            void Handler(object sender, EventArgs e)
            {
                foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && f.GetType().Name != "MessageBoxForm" && f.Owner == null && f.Name == "InstaceTextParametersGetter").ToList())
                {
                    shown.Add("form " + other.Name);
                    other.Close();
                }
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                {
                    var text = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(box) as string;
                    shown.Add(text ?? box.Text);
                    box.DialogResult = DialogResult.OK;
                    box.Close();
                }
            }
            Application.Idle += Handler;
            return () => Application.Idle -= Handler;
        }
    }
}
