namespace AlvoNo.ProgressBar
{
    /// <summary>
    /// The progress shown while a long task runs, shared by every add-in in the session.
    /// </summary>
    public static class Progress
    {
        /// <summary>
        /// Whether the progress offers the user a Cancel button.
        /// </summary>
        public static bool CancelButtonVisible { get; private set; }

        public static void HideCancelButton()
        {
            CancelButtonVisible = false;
        }

        /// <summary>
        /// Whether the progress is on screen.
        /// </summary>
        public static bool IsShown { get; private set; }

        public static void Hide()
        {
            IsShown = false;
        }
    }
}
