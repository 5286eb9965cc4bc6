using System;
using System.Globalization;
using System.Windows.Data;

namespace AlvoNo.Wpf.Extensions.Converters;

/// <summary>
/// A width less the offset (never below zero), e.g. for items filling their container.
/// </summary>
public class ActualWidthCalculate : IValueConverter
{
    public double Offset { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is double width ? Math.Max(0, width - Offset) : value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is double width ? width + Offset : value;
    }
}
