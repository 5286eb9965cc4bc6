using AlvoNo.ProgressBar;

namespace AlvoNo.Revit.Extentions.Utilities
{
    public static class ProgressUtilities
    {
        /// <summary>
        /// Hides the progress window when it is shown.
        /// </summary>
        public static void Hide()
        {
            if (Progress.IsShown)
            {
                Progress.Hide();
            }
        }
    }
}
