using System.Xml.Serialization;
using AlvoNo.ElementUtils;

namespace AlvoNo.SplitExtentions.Persistance
{
    /// <summary>
    /// How a host is split into regions: the layer whose faces are split, whether layout curves
    /// are family instances, splitting by ridges; and what the settings window shows.
    /// </summary>
    public class MainLayoutSplitSettings
    {
        public LayerType LayoutLayer { get; set; } = LayerType.Shell;

        public bool UseFamilyForLayoutCurves { get; set; }

        public bool SplitByTopRidges { get; set; }

        public bool SplitByBottomRidges { get; set; }

        [XmlIgnore]
        public bool IsVisableGroupBoxSplitByProfile { get; set; } = true;

        [XmlIgnore]
        public bool IsVisibleSplitBySegmentsAdditionally { get; set; }

        [XmlIgnore]
        public bool IsVisibleButtonOpenPanelSplitSettings { get; set; }

        [XmlIgnore]
        public bool PanelWindowIsVisibleConcreteCantilever { get; set; }

        [XmlIgnore]
        public string WindowTitle { get; set; }

        [XmlIgnore]
        public string PanelWindowTitle { get; set; }
    }
}
