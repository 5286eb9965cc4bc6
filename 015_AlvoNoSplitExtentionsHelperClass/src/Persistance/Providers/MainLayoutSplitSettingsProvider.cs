using AlvoNo.ElementExtentions;
using AlvoNo.SplitExtentions.Persistance.Providers.FloorHost;
using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.SplitExtentions.Persistance.Providers
{
    /// <summary>
    /// The saved region split settings; the host kind's defaults when none are saved.
    /// </summary>
    public class MainLayoutSplitSettingsProvider
    {
        private const string FileName = "MainLayoutSplitSettings.xml";
        private readonly FloorDefaultMainLayoutSplitSettingsProvider _defaults;

        public MainLayoutSplitSettingsProvider(DocumentContainer docH, FloorDefaultMainLayoutSplitSettingsProvider defaults)
        {
            _defaults = defaults;
        }

        public MainLayoutSplitSettings Provide()
        {
            return ApplicationData.DeserializeXml(typeof(MainLayoutSplitSettings), FileName, true) as MainLayoutSplitSettings
                ?? _defaults.Provide();
        }

        public void Save(MainLayoutSplitSettings settings)
        {
            ApplicationData.SerializeXml(settings, FileName);
        }
    }
}
