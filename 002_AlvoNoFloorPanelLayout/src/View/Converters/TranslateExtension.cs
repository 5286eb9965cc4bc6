/*
 * Supplies localized text to XAML in two ways: as a markup extension it looks up its Key once when
 * the markup is loaded, and as a value converter it uses the bound value as the key instead.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using Ac.Mui;

namespace AlvoNo.FloorPanelLayout.View.Converters
{
	public class TranslateExtension : MarkupExtension, IValueConverter
	{
		private string _key;
		private string _defaultValue;

        [ConstructorArgument("defaultValue")]
        public string DefaultValue
		{
			get { return _defaultValue; }
			set { _defaultValue = value; }
		}

		private string _postfix = "";

		public TranslateExtension()
		{
        }

		public TranslateExtension(string key, string defaultValue)
		{
                _key = key; _defaultValue = defaultValue; }

		[ConstructorArgument("key")]
		public string Key
		{
			get { return _key; }
			set { _key = value; }
		}

        [ConstructorArgument("postfix")]
        public string Postfix
        {
            get { return _postfix; }
            set { _postfix = value; }
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // When a default is given, it is passed to the lookup as the fallback; the postfix,
            // empty unless set, is appended in either case.
            if (_defaultValue != null)
                return Localization.GetString(_key, _defaultValue) + _postfix;

            return Localization.GetString(_key) + _postfix;
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
            // The bound value is the key and the ConverterParameter is the default, so both must
            // be non-null or ToString throws.
            return Localization.GetString(value.ToString(), parameter.ToString());
		}
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
