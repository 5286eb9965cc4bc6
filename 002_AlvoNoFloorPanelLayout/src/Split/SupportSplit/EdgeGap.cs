/*
 * Pairs a gap size with the kind of size it represents.
 */
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Enums;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit
{
    public class EdgeGap
    {
        public GapSizeType SizeType { get; set; }
        public double Size { get; set; }
    }
}
