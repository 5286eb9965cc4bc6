using System.Collections.Generic;
using AlvoNo.Revit.FramingExtensions4D.Forms.RP;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Openings
{
    /// <summary>
    /// An opening tab whose parameters may hold further tabs.
    /// </summary>
    public class DoubleTabOpeningRuleParameterProviderBase : IRuleParameterExtendedProvider
    {
        public string TAG { get; set; }

        public string GroupName { get; set; }

        public StudType StudsType { get; set; }

        public string DisplayName { get; set; }

        public List<RuleParameter> RuleParameters { get; set; } = new List<RuleParameter>();
    }
}
