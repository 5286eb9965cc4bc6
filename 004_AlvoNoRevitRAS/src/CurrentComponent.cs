using System.IO;
using Ac.Products;
using AlvoNo.Revit.MenuBuilder;

namespace AlvoNo.Revit.RAS
{
    /// <summary>
    /// This add-in's component of the installed package and its ribbon icon.
    /// </summary>
    internal static class CurrentComponent
    {
        public static Component Component => Ac.Products.Application.CurrentPackage.GetComponent(CurrentComponentId.Id);

        public static InstalledComponent InstalledComponent => Ac.Products.Application.CurrentPackage.GetInstalledComponent(CurrentComponentId.Id);

        /// <summary>
        /// The component's program-data folder (shipped default configurations): as installed when
        /// absolute, else beside the add-in's assembly.
        /// </summary>
        public static string ProgramDataFolder => Path.Combine(Path.GetDirectoryName(typeof(CurrentComponent).Assembly.Location), InstalledComponent.ProgramDataFolder);

        /// <summary>
        /// The main button shows the update icon when a newer build is known.
        /// </summary>
        public static void SetBitmapForMainButton(DropDownButton button, bool updateAvailable)
        {
            if (updateAvailable)
            {
                button.LargeImage = Properties.Resources.RecommendedUpdate;
            }
        }
    }
}
