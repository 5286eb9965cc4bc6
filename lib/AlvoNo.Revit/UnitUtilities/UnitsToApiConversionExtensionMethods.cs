using Autodesk.Revit.DB;

namespace AlvoNo.Revit.UnitUtilities
{
    /// <summary>
    /// Converts lengths between the document's display unit (millimetres in a metric document,
    /// feet in an imperial one) and Revit's internal feet.
    /// </summary>
    public static class UnitsToApiConversionExtensionMethods
    {
        private const double MillimetresPerFoot = 304.8;

        public static double Document_Length_DUT_ToApi(this double value, Document document)
        {
            return document.DisplayUnitSystem == DisplayUnit.METRIC ? value / MillimetresPerFoot : value;
        }
    }
}
