namespace AlvoNo.SplitExtentions.Models
{
    /// <summary>
    /// Options of one split: whether a free panel may be centred between both ends, whether a
    /// first panel may be wider than the spacing, and whether regions are also split at the
    /// host's inner split curves (segments).
    /// </summary>
    public class LayoutSplitOptions
    {
        public LayoutSplitOptions()
        {
        }

        public LayoutSplitOptions(bool allowCenterForFreeBoth, bool allowDglrBiggerThenStudSpacing)
        {
            AllowCenterForFreeBoth = allowCenterForFreeBoth;
            AllowDglrBiggerThenStudSpacing = allowDglrBiggerThenStudSpacing;
        }

        public bool AllowCenterForFreeBoth { get; set; }

        public bool AllowDglrBiggerThenStudSpacing { get; set; }

        public bool SplitBySegments { get; set; }
    }
}
