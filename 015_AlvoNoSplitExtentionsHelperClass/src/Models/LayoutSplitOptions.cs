namespace AlvoNo.SplitExtentions.Models
{
    /// <summary>
    /// Options of one split: whether regions are also split at the host's inner split curves
    /// (segments). The two flags the re-split passes are not read by the split.
    /// </summary>
    public class LayoutSplitOptions
    {
        public LayoutSplitOptions()
        {
        }

        public LayoutSplitOptions(bool allowCenterForFreeBoth, bool allowDglrBiggerThenStudSpacing)
        {
        }

        public bool SplitBySegments { get; set; }
    }
}
