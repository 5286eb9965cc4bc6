/*
 * Holds top-cripple settings plus a start offset and a flag for placing top cripples by a virtual
 * header, and can be built from an existing TopCrippleSettings.
 */
using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.Opening.OpeningModel.Configurations;

using AlvoNo.Utilities;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.JoinedOpening;

public class JoinedCrippleSettings : TopCrippleSettings
{
    public double StartOffset { get; set; }

    public bool TopCripplesPlacingByVirtualHeader { get; set; }

    public JoinedCrippleSettings() { }

    public JoinedCrippleSettings(TopCrippleSettings settings)
    {
        // Fills the inherited settings from the given instance through the reflection helper.
        ReflectionUtils.CopyBaseClassValuesToDerivedClass<TopCrippleSettings, JoinedCrippleSettings>(settings, this);
    }
}
