using System.IO;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementExtentions
{
    public static class LibraryUtilities
    {
        /// <summary>
        /// The installed component's library folder; the folder beside the assembly when none is installed.
        /// </summary>
        public static string GetInstalledLibraryLocation(string installedLocation)
        {
            if (!string.IsNullOrEmpty(installedLocation))
            {
                return installedLocation;
            }
            return Path.Combine(Path.GetDirectoryName(typeof(LibraryUtilities).Assembly.Location) ?? "", "Library");
        }

        /// <summary>
        /// The library subfolder for the document's units.
        /// </summary>
        public static string GetLibraryName(DisplayUnit displayUnit)
        {
            return displayUnit == DisplayUnit.IMPERIAL ? "Imperial" : "Metric";
        }
    }
}
