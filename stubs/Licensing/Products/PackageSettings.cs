// Stand-in for the installed package's metadata: read from the plain settings file
// package.settings beside this assembly ("[Section]" lines, then "Key=Value" lines). It grants nothing.
using System.Collections.Generic;
using System.IO;

namespace Ac.Products
{
    public static class PackageSettings
    {
        private static Dictionary<string, ParameterList> _sections;

        /// <summary>The Key=Value lines of one section; empty when the file or section is missing.</summary>
        public static ParameterList Section(string name)
        {
            if (_sections == null)
                _sections = Read(Path.Combine(Path.GetDirectoryName(typeof(PackageSettings).Assembly.Location) ?? "", "package.settings"));
            return _sections.TryGetValue(name, out var list) ? list : new ParameterList();
        }

        private static Dictionary<string, ParameterList> Read(string path)
        {
            var sections = new Dictionary<string, ParameterList>();
            if (!File.Exists(path))
                return sections;
            var current = new ParameterList();
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = new ParameterList();
                    sections[line.Substring(1, line.Length - 2)] = current;
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq > 0)
                    current.Add(new Parameter(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim()));
            }
            return sections;
        }
    }
}
