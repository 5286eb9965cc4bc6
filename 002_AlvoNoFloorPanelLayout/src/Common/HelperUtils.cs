/*
 * Builds path settings and the active location from a controller seeded with a personal path. That
 * path is the installed library location joined with a folder chosen from the document's display
 * unit system. Each call creates its own controller.
 */
using System.IO;

using AlvoNo.CommonControls.Services;
using AlvoNo.Common.DTO;
using AlvoNo.ElementExtentions;
using AlvoNo.FloorPanelLayout.Helpers;
using AlvoNo.Revit.Extentions.Utilities;

namespace AlvoNo.FloorPanelLayout.Common
{
    internal static class HelperUtils
    {
        internal static ConfigPaths GetConfigPathsSettings(DocumentContainer docH)
        {
            return ConfigurePathsController.Create()
                .SetInitialPersonalPath(GetInitialPersonalPath(docH))
                .GetSettings();
        }

        internal static string GetActiveLocation(this DocumentContainer docH)
        {
            return ConfigurePathsController.Create()
                .SetInitialPersonalPath(GetInitialPersonalPath(docH))
                .GetActiveLocation();
        }

        /// <summary>
        /// Path.Combine returns the folder alone if it is rooted, and throws on a null argument.
        /// </summary>
        private static string GetInitialPersonalPath(DocumentContainer docH)
        {
            var libraryLocation = LibraryUtilities.GetInstalledLibraryLocation(
                CurrentComponent.InstalledComponent?.LibraryLocation);
            var libraryFolder = LibraryUtils.GetLibraryFolderByUnits(docH.DisplayUnitSystem);
            return Path.Combine(libraryLocation, libraryFolder);
        }
    }
}
