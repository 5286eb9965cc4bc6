using System.Xml.Serialization;
using AlvoNo.SplitExtentions.Persistance.Providers;
using Autodesk.Revit.DB;

namespace AlvoNo.SplitExtentions.Persistance
{
    /// <summary>
    /// All settings of a layout: the region split, the panel split and the panel floors. A host
    /// side keeps the settings it was split with; Open reads the current saved ones.
    /// </summary>
    public class HostLayoutSplitSettings
    {
        public MainLayoutSplitSettings MainSplit { get; set; } = new MainLayoutSplitSettings();

        public PanelLayoutSplitSettings PanelSplit { get; set; } = new PanelLayoutSplitSettings();

        public PanelSettings PanelsConfig { get; set; } = new PanelSettings();

        [XmlIgnore]
        public MainLayoutSplitSettingsProvider MainSplitSettingsProvider { get; set; }

        [XmlIgnore]
        public PanelLayoutSplitSettingsProvider PanelSplitSettingsProvider { get; set; }

        [XmlIgnore]
        public OffsetSplitSettingsProvider OffsetSplitSettingsProvider { get; set; }

        [XmlIgnore]
        public DisplayUnit DisplayUnit { get; set; }

        /// <summary>
        /// The settings as currently saved, with the same providers.
        /// </summary>
        public HostLayoutSplitSettings Open()
        {
            return new HostLayoutSplitSettings
            {
                MainSplit = MainSplitSettingsProvider?.Provide() ?? new MainLayoutSplitSettings(),
                PanelSplit = PanelSplitSettingsProvider?.Provide() ?? new PanelLayoutSplitSettings(),
                PanelsConfig = PanelSettings.Open(DisplayUnit),
                MainSplitSettingsProvider = MainSplitSettingsProvider,
                PanelSplitSettingsProvider = PanelSplitSettingsProvider,
                OffsetSplitSettingsProvider = OffsetSplitSettingsProvider,
                DisplayUnit = DisplayUnit
            };
        }
    }
}
