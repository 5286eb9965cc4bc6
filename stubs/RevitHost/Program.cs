// Stand-in for the Revit host program, the host's part and no more: it loads an add-in assembly,
// calls an IExternalApplication's OnStartup on a stand-in application and prints its Result and the
// ribbon it built; given an IExternalCommand class too, it opens an empty stand-in document, runs
// Execute and prints the Result.
using System;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: RevitHost <add-in assembly> <IExternalApplication class> [<IExternalCommand class>]");
                return 2;
            }
            Console.WriteLine("Loading " + args[0]);
            var assembly = Assembly.LoadFrom(args[0]);

            Console.WriteLine("Starting " + args[1]);
            var application = (IExternalApplication)Activator.CreateInstance(assembly.GetType(args[1], true));
            var controlled = new UIControlledApplication();
            Result started = application.OnStartup(controlled);
            Console.WriteLine("OnStartup: " + started);
            foreach (var panel in controlled.AllPanels)
            {
                Console.WriteLine("Panel [" + panel.TabName + "] " + panel.Name);
                foreach (var item in panel.GetItems())
                    Console.WriteLine("  " + item.Name + " \"" + item.ItemText + "\"" + (item.Visible ? "" : " (hidden)") + (item.Enabled ? "" : " (disabled)"));
            }
            foreach (var shown in TaskDialog.Shown)
                Console.WriteLine("TaskDialog: " + shown.Key + ": " + shown.Value);
            int dialogsShown = TaskDialog.Shown.Count;

            if (args.Length > 2)
            {
                Console.WriteLine("Running " + args[2]);
                var command = (IExternalCommand)Activator.CreateInstance(assembly.GetType(args[2], true));
                var uiApplication = new UIApplication(new Application()) { ActiveUIDocument = new UIDocument(new Document()) };
                string message = "";
                Result result = command.Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet());
                Console.WriteLine("Execute: " + result + (string.IsNullOrEmpty(message) ? "" : " (" + message + ")"));
                foreach (var shown in TaskDialog.Shown.Skip(dialogsShown))
                    Console.WriteLine("TaskDialog: " + shown.Key + ": " + shown.Value);
            }
            return 0;
        }
    }
}
