using System;
using System.Globalization;
using System.Windows.Data;

namespace AlvoNo.Wpf.Extensions.Converters;

/// <summary>
/// True when the enum value's name is the parameter (for radio buttons); back, the parameter's value when checked.
/// </summary>
public class EnumMatchToBooleanConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value != null && parameter != null && value.ToString().Equals(parameter.ToString(), StringComparison.OrdinalIgnoreCase);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is bool isChecked && isChecked && parameter != null ? Enum.Parse(targetType, parameter.ToString()) : Binding.DoNothing;
    }
}
