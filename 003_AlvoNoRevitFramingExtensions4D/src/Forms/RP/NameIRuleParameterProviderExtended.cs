using AlvoNo.Wpf.Extensions.ObservableCollections;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.RP
{
    /// <summary>
    /// A node of the configuration tree with its rule-parameter tabs.
    /// </summary>
    public class NameIRuleParameterProviderExtended
    {
        public string TAG { get; set; }

        public string Name { get; set; }

        public string ImageResourceName { get; set; }

        public bool IsVisible { get; set; } = true;

        public ObservableCollectionEx<IRuleParameterExtendedProvider> RuleParamProvider { get; set; }
    }
}
