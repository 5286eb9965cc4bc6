using AlvoNo.ElementExtentions;
using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.SplitExtentions.Persistance.Providers
{
    /// <summary>
    /// The saved offset of the split by offset; the default when none is saved.
    /// </summary>
    public class OffsetSplitSettingsProvider
    {
        private const string FileName = "OffsetSplitSettings.xml";
        private readonly DocumentContainer _docH;

        public OffsetSplitSettingsProvider(DocumentContainer docH)
        {
            _docH = docH;
        }

        public OffsetSplitSettings Provide()
        {
            var settings = ApplicationData.DeserializeXml(typeof(OffsetSplitSettings), FileName, true) as OffsetSplitSettings
                ?? new OffsetSplitSettings();
            settings.DocHolder = _docH;
            return settings;
        }

        public void Save(OffsetSplitSettings settings)
        {
            ApplicationData.SerializeXml(settings, FileName);
        }
    }
}
