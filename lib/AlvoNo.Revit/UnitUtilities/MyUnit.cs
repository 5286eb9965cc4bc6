using System.Globalization;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.UnitUtilities
{
    public static class MyUnit
    {
        /// <summary>
        /// A length in feet as the document shows it: millimetres for metric documents, feet otherwise.
        /// </summary>
        public static string ConvertLengthFromApiToVisibleStringValue(double length, Document doc)
        {
            if (doc.DisplayUnitSystem == DisplayUnit.METRIC)
            {
                return (length * 304.8).ToString("0.##", CultureInfo.InvariantCulture);
            }
            return length.ToString("0.###", CultureInfo.InvariantCulture);
        }
    }
}
