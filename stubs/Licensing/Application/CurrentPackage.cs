// Stand-in for the licence service's Ac.Products.Application.CurrentPackage: the package this
// process runs, its components and their installation, read from package.settings. It grants nothing.
using System.Collections.Generic;
using System.Linq;

namespace Ac.Products.Application
{
    public static class CurrentPackage
    {
        private static Package _package;

        public static Package Package => _package ??= new Package(PackageSettings.Section("Package"), ReadComponents());

        public static InstalledPackage InstalledPackage => new InstalledPackage(Package.Parameters.GetValue("Language") ?? "en");

        /// <summary>The component of the given id; an empty component when the settings name none.</summary>
        public static Component GetComponent(string id) =>
            Package.Components.FirstOrDefault(c => c.Definition.Id == id) ?? new Component("", new ParameterList { new Parameter("Id", id) });

        public static InstalledComponent GetInstalledComponent(string id)
        {
            var parameters = GetComponent(id).Parameters;
            return new InstalledComponent(InstalledPackage, parameters.GetValue("LibraryLocation"), parameters.GetValue("ProgramDataFolder"));
        }

        private static List<Component> ReadComponents()
        {
            var ids = (PackageSettings.Section("Package").GetValue("Components") ?? "").Split(',');
            return ids.Where(id => id.Trim().Length > 0)
                      .Select(id => PackageSettings.Section("Component " + id.Trim()))
                      .Select(p => new Component(p.GetValue("DisplayName"), p))
                      .ToList();
        }
    }
}
