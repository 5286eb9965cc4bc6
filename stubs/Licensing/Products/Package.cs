// Stand-in for the licence service's Ac.Products.Package: the package's metadata and its
// components, read from the settings file (see PackageSettings). It grants nothing.
using System.Collections.Generic;

namespace Ac.Products
{
    public class Package
    {
        public Package(ParameterList parameters, List<Component> components)
        {
            Parameters = parameters;
            Components = components;
            DisplayName = parameters.GetValue("DisplayName");
            Definition = new PackageDefinition(parameters.GetValue("Id"), ToInt(parameters.GetValue("VersionMajor")));
            VersionMinor = ToInt(parameters.GetValue("VersionMinor"));
            VersionBuild = ToInt(parameters.GetValue("VersionBuild"));
        }

        public string DisplayName { get; }
        public ParameterList Parameters { get; }
        public PackageDefinition Definition { get; }
        public int VersionMinor { get; }
        public int VersionBuild { get; }
        public List<Component> Components { get; }

        private static int ToInt(string value) => int.TryParse(value, out var i) ? i : 0;
    }
}
