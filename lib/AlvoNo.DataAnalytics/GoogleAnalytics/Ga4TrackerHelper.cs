namespace AlvoNo.DataAnalytics.GoogleAnalytics
{
    /// <summary>
    /// Usage tracking of windows: tracking is off in this build, so windows are left as they are.
    /// </summary>
    public static class Ga4TrackerHelper
    {
        public static void AttachGATrakcingToWindow(System.Windows.Window window, bool trackClose)
        {
        }
    }
}
