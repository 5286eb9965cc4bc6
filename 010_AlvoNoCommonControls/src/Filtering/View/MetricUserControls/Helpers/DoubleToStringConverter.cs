using System;
using System.Globalization;
using System.Windows.Data;

namespace AlvoNo.CommonControls.Filtering.View.MetricUserControls.Helpers;

/// <summary>
/// Converter to convert double values to strings for display in text boxes.
/// </summary>
public class DoubleToStringConverter : IValueConverter
{
    /// <summary>
    /// Formats with four decimals in invariant culture whatever the culture argument, so 2.5 shows
    /// as "2.5000"; non-double values show empty.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value == null)
            return string.Empty;
        
        // Anything within 0.0001 of the double.Epsilon sentinel, including 0 and 0.00005, displays
        // as empty.
        if (value is double doubleValue)
        {
            // Only show value if it's not the uninitialized default
            if (Math.Abs(doubleValue - double.Epsilon) < 0.0001)
                return string.Empty;
            return doubleValue.ToString("F4", CultureInfo.InvariantCulture);
        }
        
        return string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string stringValue && !string.IsNullOrWhiteSpace(stringValue))
        {
            // Invariant parsing without thousands separators: "1.5" parses, while "1,5" fails and
            // maps to the sentinel.
            if (double.TryParse(stringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out double result))
                return result;
        }
        return double.Epsilon; // Return uninitialized indicator for invalid/empty values
    }
}
