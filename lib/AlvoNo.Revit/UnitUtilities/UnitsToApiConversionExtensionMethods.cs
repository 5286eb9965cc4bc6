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

        /// <summary>
        /// The internal length in the document's display unit, rounded to the digits given
        /// (a negative count leaves it unrounded).
        /// </summary>
        public static double Document_Length_DUT_FromApi(this double value, Document document, int digits = -1)
        {
            double converted = document.DisplayUnitSystem == DisplayUnit.METRIC ? value * MillimetresPerFoot : value;
            return digits < 0 ? converted : System.Math.Round(converted, digits);
        }

        /// <summary>
        /// The internal length in the document's display unit, rounded as Revit shows lengths
        /// (to the millimetre, or to 1/256 foot).
        /// </summary>
        public static double CovertFromApiWithRoundingLengthOnly(this double value, Document document)
        {
            return document.DisplayUnitSystem == DisplayUnit.METRIC ? System.Math.Round(value * MillimetresPerFoot, 0) : System.Math.Round(value * 256) / 256;
        }
    }
}
