// Stand-in for the Revit host program, the host's part and no more: it loads an add-in assembly,
// calls an IExternalApplication's OnStartup on a stand-in application and prints its Result and the
// ribbon it built; given an IExternalCommand class too, it opens an empty stand-in document, runs
// Execute and prints the Result. Given an add-in manifest (.addin) instead, it loads the assemblies
// its commands name, prints the commands it registers and, given one of their classes, runs it so.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // As Revit does, an add-in's references are looked for beside the add-in.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) => AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && a.Location != "").Select(a => Path.Combine(Path.GetDirectoryName(a.Location), new AssemblyName(e.Name).Name + ".dll"))
                .Where(File.Exists).Select(Assembly.LoadFrom).FirstOrDefault();
            bool manifest = args.Length > 0 && args[0].EndsWith(".addin", StringComparison.OrdinalIgnoreCase);
            if (args.Length < (manifest ? 1 : 2))
            {
                Console.WriteLine("usage: RevitHost <add-in assembly> <IExternalApplication class> [<IExternalCommand class>]");
                Console.WriteLine("       RevitHost <add-in manifest .addin> [<IExternalCommand class>]");
                return 2;
            }
            if (manifest)
                return StartFromManifest(args[0], args.Length > 1 ? args[1] : null);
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

            if (args.Length > 2)
                RunCommand(assembly, args[2]);
            return 0;
        }

        // A manifest of commands (no application): Revit lists each under External Tools.
        private static int StartFromManifest(string manifest, string commandClass)
        {
            Console.WriteLine("Reading " + manifest);
            string folder = Path.GetDirectoryName(Path.GetFullPath(manifest));
            var assemblies = new Dictionary<string, Assembly>();
            var commands = new Dictionary<string, Assembly>();
            foreach (var addIn in XDocument.Load(manifest).Root.Elements("AddIn").Where(a => (string)a.Attribute("Type") == "Command"))
            {
                string path = Path.Combine(folder, (string)addIn.Element("Assembly"));
                if (!assemblies.ContainsKey(path))
                {
                    Console.WriteLine("Loading " + path);
                    assemblies[path] = Assembly.LoadFrom(path);
                }
                commands[(string)addIn.Element("FullClassName")] = assemblies[path];
                Console.WriteLine("Command " + (string)addIn.Element("FullClassName") + " \"" + (string)addIn.Element("Text") + "\"");
            }
            if (commandClass == null)
                return 0;
            if (!commands.ContainsKey(commandClass))
            {
                Console.WriteLine(commandClass + " is not a command of " + manifest);
                return 2;
            }
            RunCommand(commands[commandClass], commandClass);
            return 0;
        }

        // A click on the command: an empty document is opened and Execute runs.
        private static void RunCommand(Assembly assembly, string commandClass)
        {
            int dialogsShown = TaskDialog.Shown.Count;
            Console.WriteLine("Running " + commandClass);
            var command = (IExternalCommand)Activator.CreateInstance(assembly.GetType(commandClass, true));
            var uiApplication = new UIApplication(new Application()) { ActiveUIDocument = new UIDocument(new Document()) };
            string message = "";
            Result result = command.Execute(new ExternalCommandData(uiApplication), ref message, new ElementSet());
            Console.WriteLine("Execute: " + result + (string.IsNullOrEmpty(message) ? "" : " (" + message + ")"));
            foreach (var shown in TaskDialog.Shown.Skip(dialogsShown))
                Console.WriteLine("TaskDialog: " + shown.Key + ": " + shown.Value);
        }
    }
}
