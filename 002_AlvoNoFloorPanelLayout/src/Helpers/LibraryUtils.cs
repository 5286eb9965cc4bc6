/*
 * Maps a Revit display unit to a library subfolder name: "Imperial" for imperial units and
 * "Metric" for metric or any other value.
 */
using Autodesk.Revit.DB;

namespace AlvoNo.FloorPanelLayout.Helpers
{
    public class LibraryUtils
    {
        public static string GetLibraryFolderByUnits(DisplayUnit displayUnit)
        {
            switch (displayUnit)
            {
                case DisplayUnit.METRIC:
                    return "Metric";
                case DisplayUnit.IMPERIAL:
                    return "Imperial";
                default:
                    return "Metric";
            }
        }
    }
}
