using Ac.Products;

namespace AlvoNo.Revit.SmartFloors
{
    /// <summary>
    /// This add-in's component of the installed package.
    /// </summary>
    internal static class CurrentComponent
    {
        public static Component Component => Ac.Products.Application.CurrentPackage.GetComponent(CurrentComponentId.Id);

        public static InstalledComponent InstalledComponent => Ac.Products.Application.CurrentPackage.GetInstalledComponent(CurrentComponentId.Id);

        public static string ProgramDataFolder => InstalledComponent.ProgramDataFolder;
    }
}
