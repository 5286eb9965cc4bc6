using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;

namespace AlvoNo.SplitExtentions.Persistance.Providers.FloorHost
{
    /// <summary>
    /// The region split defaults for floors: their top faces, model lines as layout curves, no ridges.
    /// </summary>
    public class FloorDefaultMainLayoutSplitSettingsProvider
    {
        public FloorDefaultMainLayoutSplitSettingsProvider(DocumentContainer docH)
        {
        }

        public MainLayoutSplitSettings Provide()
        {
            return new MainLayoutSplitSettings
            {
                LayoutLayer = LayerType.Shell,
                UseFamilyForLayoutCurves = false,
                SplitByTopRidges = false,
                SplitByBottomRidges = false
            };
        }
    }
}
