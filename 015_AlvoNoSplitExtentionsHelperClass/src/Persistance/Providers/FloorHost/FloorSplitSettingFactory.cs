using AlvoNo.ElementExtentions;

namespace AlvoNo.SplitExtentions.Persistance.Providers.FloorHost
{
    /// <summary>
    /// Builds the split settings repository of floors: its providers, read by Open.
    /// </summary>
    public class FloorSplitSettingFactory
    {
        private readonly DocumentContainer _docH;

        public FloorSplitSettingFactory(DocumentContainer docH)
        {
            _docH = docH;
        }

        public HostLayoutSplitSettings Provide()
        {
            var repository = new HostLayoutSplitSettings
            {
                MainSplitSettingsProvider = new MainLayoutSplitSettingsProvider(_docH, new FloorDefaultMainLayoutSplitSettingsProvider(_docH)),
                PanelSplitSettingsProvider = new PanelLayoutSplitSettingsProvider(_docH),
                OffsetSplitSettingsProvider = new OffsetSplitSettingsProvider(_docH),
                DisplayUnit = _docH.Doc.DisplayUnitSystem
            };
            repository.MainSplit = repository.MainSplitSettingsProvider.Provide();
            repository.PanelSplit = repository.PanelSplitSettingsProvider.Provide();
            return repository;
        }
    }
}
