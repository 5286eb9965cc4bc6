/*
 * Describes a member with text built fresh on each read of Description: a lookup keyed by the
 * constructor's first argument, wrapped in a prefix and postfix. The two-argument constructor uses
 * empty strings for both.
 */
using System.ComponentModel;
using System.Text;

namespace AlvoNo.SplitExtentions.HelperClasses
{
    public class LocalizedAttributeSplitExtensions : DescriptionAttribute
    {
        private string _prefix;
        private string _postfix;
        private string _defaultValue;

        public LocalizedAttributeSplitExtensions(string displayNameKey, string defaultValue, string prefix, string postfix)
            : base(displayNameKey)
        {
            this._defaultValue = defaultValue;
            this._prefix = prefix;
            _postfix = postfix;
        }

        public LocalizedAttributeSplitExtensions(string displayNameKey, string defaultValue) : this(displayNameKey, defaultValue, "","")
        {
            
        }



        /// <summary>
        /// The key given to the base constructor comes back through DescriptionValue. GetString
        /// also receives _defaultValue, and the lookup runs on every access, with no caching.
        /// </summary>
        public override string Description => 
            _prefix+Ac.Mui.Localization.GetString(DescriptionValue, _defaultValue)+ _postfix;
    }
}
