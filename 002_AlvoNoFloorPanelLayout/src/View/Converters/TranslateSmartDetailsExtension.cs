/*
 * Gives XAML a markup extension with the same key, default and postfix properties as
 * TranslateExtension, but it performs no lookup.
 */
using System;
using System.Windows.Markup;
using Ac.Mui;

namespace AlvoNo.FloorPanelLayout.View.Converters
{
	public class TranslateSmartDetailsExtension : MarkupExtension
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

        public TranslateSmartDetailsExtension()
        {

        }

        /// <summary>
        /// Sets both fields from the positional arguments, matching the ConstructorArgument names
        /// on Key and DefaultValue.
        /// </summary>
        public TranslateSmartDetailsExtension(string key, string defaultValue)
        {
            _key = key; _defaultValue = defaultValue;
        }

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
            // The key string itself becomes the value shown in the XAML, without any localization
            // lookup.
            return _key;
        }

    }
}
