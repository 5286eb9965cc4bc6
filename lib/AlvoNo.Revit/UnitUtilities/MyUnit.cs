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
            switch (spec?.TypeId)
            {
                case SpecTypeId.LengthId: return metric ? CovertToAPI(value, UnitTypeId.Millimeters) : value;
                case SpecTypeId.AreaId: return metric ? CovertToAPI(value, UnitTypeId.SquareMeters) : value;
                case SpecTypeId.VolumeId: return metric ? CovertToAPI(value, UnitTypeId.CubicMeters) : value;
                case SpecTypeId.AirFlowId: return metric ? CovertToAPI(value, UnitTypeId.LitersPerSecond) : value;
                default: throw new ArgumentException("No display unit is known for the spec " + spec);
            }
        }

        /// <summary>
        /// A value typed in the unit, in internal units.
        /// </summary>
        public static double CovertToAPI(double value, ForgeTypeId unit)
        {
            switch (unit?.TypeId)
            {
                case UnitTypeId.MillimetersId: return value.DUT_MILLIMETERS_ToApi();
                case UnitTypeId.MetersId: return (value * 1000).DUT_MILLIMETERS_ToApi();
                case UnitTypeId.SquareMetersId: return value / 0.09290304;
                case UnitTypeId.CubicMetersId: return value / 0.028316846592;
                case UnitTypeId.LitersPerSecondId: return value.DUT_LITERS_PER_SECOND_ToApi();
                default: throw new ArgumentException("The unit " + unit + " is not known.");
            }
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
