namespace AlvoNo.SplitExtentions.View.ProfileSplitSettings
{
    /// <summary>
    /// Which splits of the region split window are offered.
    /// </summary>
    public class ProfileSplitVisibilitySettings
    {
        public bool SplitByWindowVisible { get; set; } = true;

        public bool SplitByDoorVisible { get; set; } = true;
    }
}
