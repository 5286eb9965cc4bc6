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

        public static int Maximum { get; private set; }
        public static int Position { get; private set; }
        public static string Status { get; private set; } = "";

        public static void ProgressInit(int maximum)
        {
            Maximum = maximum;
            Position = 0;
        }

        public static void SetStatus(string status)
        {
            Status = status;
        }

        public static void ProgressNext()
        {
            Position++;
        }

        /// <summary>
        /// Turns the bar into an endless (marquee) one for work of unknown length.
        /// </summary>
        public static void ProgressMargue()
        {
            Maximum = 0;
        }
    }
}
