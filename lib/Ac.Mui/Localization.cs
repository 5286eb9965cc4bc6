using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Ac.Mui
{
    /// <summary>
    /// Looks texts up in the MuiResource of the add-in whose code asks. All add-ins are compiled into
    /// one assembly, so the add-in is found by the namespace of the asking code: the MuiResource whose
    /// root namespace (the part before ".Resources.") starts that namespace is read. Keys are looked
    /// up ignoring case (no MuiResource has two keys that differ only in case).
    /// </summary>
    public static class Localization
    {
        private static readonly Dictionary<string, ResourceManager> _managers = new Dictionary<string, ResourceManager>();

        /// <summary>
        /// Two-letter language code; texts are read for this culture.
        /// </summary>
        public static string Language { get; set; } = "en";

        public static bool DebugMode { get; set; }

        /// <summary>
        /// Returns the key itself when no text is found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetString(string key)
        {
            return Lookup(GetCallerType(), key) ?? key;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetString(string key, string defaultValue)
        {
            return Lookup(GetCallerType(), key) ?? defaultValue;
        }

        /// <summary>
        /// Reads the first MuiResource of the given assembly.
        /// </summary>
        public static string GetString(Assembly assembly, string key, string defaultValue)
        {
            var name = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("MuiResource.resources"));
            if (name == null)
                return defaultValue;
            return Read(GetManager(assembly, name), key) ?? defaultValue;
        }

        /// <summary>
        /// Sets the text of the container and of every control inside it whose name is a key of the
        /// container's add-in.
        /// </summary>
        public static void SetControlsText(Control container)
        {
            SetControlText(container);
            foreach (Control control in container.Controls)
                SetControlsText(control);
        }

        /// <summary>
        /// Sets the text of one control when its name is a key; the add-in is the one of the form
        /// that holds the control.
        /// </summary>
        public static void SetControlText(Control control)
        {
            if (string.IsNullOrEmpty(control.Name))
                return;
            Control owner = control.FindForm() ?? control;
            string text = Lookup(owner.GetType(), control.Name);
            if (text != null)
                control.Text = text;
        }

        private static Type GetCallerType()
        {
            // Frame 0 is this class's helper, frame 1 the GetString overload, frame 2 the caller.
            var trace = new StackTrace(2, false);
            foreach (var frame in trace.GetFrames() ?? new StackFrame[0])
            {
                var type = frame.GetMethod()?.DeclaringType;
                if (type != null && type != typeof(Localization))
                    return type;
            }
            return null;
        }

        private static string Lookup(Type caller, string key)
        {
            if (caller == null || string.IsNullOrEmpty(key))
                return null;
            string ns = caller.Namespace ?? "";
            var assembly = caller.Assembly;
            string best = null;
            foreach (var name in assembly.GetManifestResourceNames())
            {
                if (!name.EndsWith("MuiResource.resources"))
                    continue;
                int index = name.IndexOf(".Resources.", StringComparison.Ordinal);
                string root = index > 0 ? name.Substring(0, index) : "";
                if ((ns == root || ns.StartsWith(root + ".")) && (best == null || root.Length > best.IndexOf(".Resources.", StringComparison.Ordinal)))
                    best = name;
            }
            return best == null ? null : Read(GetManager(assembly, best), key);
        }

        private static ResourceManager GetManager(Assembly assembly, string resourceName)
        {
            lock (_managers)
            {
                if (!_managers.TryGetValue(resourceName, out var manager))
                {
                    manager = new ResourceManager(resourceName.Substring(0, resourceName.Length - ".resources".Length), assembly) { IgnoreCase = true };
                    _managers[resourceName] = manager;
                }
                return manager;
            }
        }

        private static string Read(ResourceManager manager, string key)
        {
            try
            {
                return Positional(manager.GetString(key, GetCulture()));
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }

        private static CultureInfo GetCulture()
        {
            try
            {
                return CultureInfo.GetCultureInfo(string.IsNullOrWhiteSpace(Language) ? "en" : Language);
            }
            catch (CultureNotFoundException)
            {
                return CultureInfo.InvariantCulture;
            }
        }

        /// <summary>
        /// Texts name their format arguments ("Room {address}# ..."); the callers pass them in
        /// order, so each distinct name becomes its position ({0}, {1}, ...) in order of first use.
        /// </summary>
        private static string Positional(string text)
        {
            if (text == null || text.IndexOf('{') < 0)
                return text;
            var names = new List<string>();
            return System.Text.RegularExpressions.Regex.Replace(text, @"\{\s*([A-Za-z_][A-Za-z0-9_ ]*?)\s*\}", m =>
            {
                string name = m.Groups[1].Value;
                if (!names.Contains(name))
                    names.Add(name);
                return "{" + names.IndexOf(name) + "}";
            });
        }
    }
}
