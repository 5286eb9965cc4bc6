using Autodesk.Revit.DB;

namespace AlvoNo.Revit.UnitUtilities
{
    /// <summary>
    /// Conversions between display units and Revit's internal units (feet, square feet, cubic feet,
    /// cubic feet per second).
    /// </summary>
    public static class UnitsToApiConversionExtensionMethods
    {
        private const double FeetPerMillimeter = 1.0 / 304.8;
        private const double CubicFeetPerLiter = 0.0353146667;
        private const double SquareMetersPerSquareFoot = 0.09290304;
        private const double CubicMetersPerCubicFoot = 0.028316846592;

        /// <summary>
        /// A length typed in the document's length unit (millimetres in a metric document, feet in
        /// an imperial one) in feet.
        /// </summary>
        public static double Document_Length_DUT_ToApi(this double value, Document document)
        {
            return document.DisplayUnitSystem == DisplayUnit.METRIC ? value * FeetPerMillimeter : value;
        }

        public static double Document_Length_DUT_FromApi(this double value, Document document)
        {
            return document.DisplayUnitSystem == DisplayUnit.METRIC ? value / FeetPerMillimeter : value;
        }

        public static double DUT_MILLIMETERS_ToApi(this double value)
        {
            return value * FeetPerMillimeter;
        }

        public static double DUT_LITERS_PER_SECOND_ToApi(this double value)
        {
            return value * CubicFeetPerLiter;
        }

        public static double DUT_LITERS_PER_SECOND_FromApi(this double value)
        {
            return value / CubicFeetPerLiter;
        }

        /// <summary>
        /// Airflow per floor area: cubic feet per second per square foot to litres per second per
        /// square metre.
        /// </summary>
        public static double DUT_LITERS_PER_SECOND_SQUARE_METER_FromApi(this double value)
        {
            return value / CubicFeetPerLiter / SquareMetersPerSquareFoot;
        }

        public static double DUT_SQUARE_METERS_FromApi(this double value)
        {
            return value * SquareMetersPerSquareFoot;
        }

        public static double DUT_CUBIC_METERS_FromApi(this double value)
        {
            return value * CubicMetersPerCubicFoot;
        }

        /// <summary>
        /// The internal length in the document's display unit, rounded to the digits given (a
        /// negative count leaves it unrounded).
        /// </summary>
        public static double Document_Length_DUT_FromApi(this double value, Document document, int digits)
        {
            double converted = value.Document_Length_DUT_FromApi(document);
            return digits < 0 ? converted : System.Math.Round(converted, digits);
        }

        /// <summary>
        /// The internal length in the document's display unit, rounded as Revit shows lengths (to
        /// the millimetre, or to 1/256 foot).
        /// </summary>
        public static double CovertFromApiWithRoundingLengthOnly(this double value, Document document)
        {
            return document.DisplayUnitSystem == DisplayUnit.METRIC ? System.Math.Round(value.Document_Length_DUT_FromApi(document), 0) : System.Math.Round(value * 256) / 256;
        }
    }
}
