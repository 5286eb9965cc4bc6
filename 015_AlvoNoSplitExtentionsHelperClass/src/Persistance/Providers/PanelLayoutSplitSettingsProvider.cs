using AlvoNo.ElementExtentions;
using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.SplitExtentions.Persistance.Providers
{
    /// <summary>
    /// The saved panel split settings; the defaults when none are saved.
    /// </summary>
    public class PanelLayoutSplitSettingsProvider
    {
        private const string FileName = "PanelLayoutSplitSettings.xml";

        public PanelLayoutSplitSettingsProvider(DocumentContainer docH)
        {
        }

        public PanelLayoutSplitSettings Provide()
        {
            return ApplicationData.DeserializeXml(typeof(PanelLayoutSplitSettings), FileName, true) as PanelLayoutSplitSettings
                ?? new PanelLayoutSplitSettings();
        }

        public void Save(PanelLayoutSplitSettings settings)
        {
            ApplicationData.SerializeXml(settings, FileName);
        }
    }
}
