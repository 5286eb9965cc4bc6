/*
 * Holds parameter names as public static string fields; they are not readonly, so any code can
 * reassign them for the whole process.
 */
using Autodesk.Revit.DB;

namespace AlvoNo.FloorPanelLayout.Common
{
    public class GlobalParameters
    {
        // Parameter Name
        public static string NameRegionLayoutLine = "Region Layout Line";
        public static string NamePanelLayoutLine = "Panel Layout Line";
        public static string b_ParameterName = "b";
        /// <summary>
        /// "Lenght" and "Length" are distinct strings; a lookup by one never matches the other.
        /// </summary>
        public static string Lenght_ParameterName = "Lenght";
        public static string Length_ParameterName = "Length";
        public static string lengte_ParameterName = "lengte";
    }
}
