using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace AlvoNo.SplitExtentions.View.Converters
{
    /// <summary>
    /// True when every bound value is valid: no value is false, null or an empty text.
    /// </summary>
    public class AllPropertiesValidConvertor : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.All(v => v != null && !(v is bool b && !b) && !(v is string s && s.Length == 0));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
