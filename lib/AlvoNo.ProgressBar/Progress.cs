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

        public static void ProgressInit(int maximum)
        {
        }

        public static void SetStatus(string status)
        {
        }

        public static void ProgressNext()
        {
        }

        /// <summary>
        /// Turns the bar into an endless (marquee) one for work of unknown length.
        /// </summary>
        public static void ProgressMargue()
        {
        }

        /// <summary>
        /// Whether the user pressed Cancel while the progress was shown.
        /// </summary>
        public static bool WasTerminatedByUser { get; private set; }

        public static void Show(string caption, bool topMost, bool showCancelButton)
        {
            CancelButtonVisible = showCancelButton;
            WasTerminatedByUser = false;
            IsShown = true;
        }

        public static void SetComment(string comment)
        {
        }

        public static void ShowCancelButton()
        {
            CancelButtonVisible = true;
        }

        /// <summary>
        /// Hides the progress; the flag says whether its cancel state is cleared too.
        /// </summary>
        public static void Hide(bool reset)
        {
            Hide();
            if (reset)
            {
                WasTerminatedByUser = false;
            }
        }
    }
}
