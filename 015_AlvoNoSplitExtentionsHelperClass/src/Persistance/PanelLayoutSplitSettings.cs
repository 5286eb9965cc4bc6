using System.Xml.Serialization;
using AlvoNo.SplitExtentions.Enums;

namespace AlvoNo.SplitExtentions.Persistance
{
    /// <summary>
    /// How a region is cut into panels (lengths in feet): the spacing kind, the panel width to
    /// divide by, the maximal panel width, the width of the first panel (0: a full one) and the
    /// orientation.
    /// </summary>
    public class PanelLayoutSplitSettings
    {
        /// <summary>
        /// 1200 mm, a common precast panel width.
        /// </summary>
        public const double DefaultPanelWidth = 1200 / 304.8;

        public SpacingType StudSpacingType { get; set; } = SpacingType.Max;

        public double StudSpacing { get; set; } = DefaultPanelWidth;

        public double MaxStudSpacing { get; set; } = DefaultPanelWidth;

        public double Spacing { get; set; }

        public SplitDirection SplitOrientation { get; set; } = SplitDirection.LeftRight;

        [XmlIgnore]
        public string WindowTitle { get; set; }

        /// <summary>
        /// The panel width the spacing kind uses.
        /// </summary>
        public double GetPanelWidth()
        {
            return StudSpacingType == SpacingType.Max ? MaxStudSpacing : StudSpacing;
        }
    }
}
