using System;
using System.Globalization;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.UnitUtilities
{
    /// <summary>
    /// Conversion of a value typed in a display unit to Revit's internal unit.
    /// </summary>
    public static class MyUnit
    {
        /// <summary>
        /// A value of the spec (length, area, volume, airflow) typed in the document's metric or
        /// imperial unit for it.
        /// </summary>
        public static double CovertToAPI(double value, Document document, ForgeTypeId spec)
        {
            bool metric = document.DisplayUnitSystem == DisplayUnit.METRIC;
            if (spec == SpecTypeId.Length)
                return metric ? CovertToAPI(value, UnitTypeId.Millimeters) : value;
            if (spec == SpecTypeId.Area)
                return metric ? CovertToAPI(value, UnitTypeId.SquareMeters) : value;
            if (spec == SpecTypeId.Volume)
                return metric ? CovertToAPI(value, UnitTypeId.CubicMeters) : value;
            if (spec == SpecTypeId.AirFlow)
                return metric ? CovertToAPI(value, UnitTypeId.LitersPerSecond) : value;
            throw new ArgumentException("No display unit is known for the spec " + spec);
        }

        /// <summary>
        /// A value typed in the unit, in internal units.
        /// </summary>
        public static double CovertToAPI(double value, ForgeTypeId unit)
        {
            if (unit == UnitTypeId.Millimeters)
                return value.DUT_MILLIMETERS_ToApi();
            if (unit == UnitTypeId.Meters)
                return (value * 1000).DUT_MILLIMETERS_ToApi();
            if (unit == UnitTypeId.SquareMeters)
                return value / 0.09290304;
            if (unit == UnitTypeId.CubicMeters)
                return value / 0.028316846592;
            if (unit == UnitTypeId.LitersPerSecond)
                return value.DUT_LITERS_PER_SECOND_ToApi();
            throw new ArgumentException("The unit " + unit + " is not known.");
        }
    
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
