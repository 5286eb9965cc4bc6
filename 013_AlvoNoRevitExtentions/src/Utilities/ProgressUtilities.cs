namespace AlvoNo.Revit.Extentions.Utilities;

/// <summary>
/// The progress of a long command: a counter, a status text and the user's cancel. Without a
/// progress window the state is only kept; nothing cancels.
/// </summary>
public static class ProgressUtilities
{
    public static int Maximum { get; private set; }
    public static int Counter { get; private set; }
    public static string Status { get; private set; } = "";
    public static bool Visible { get; private set; }
    public static bool CancelVisible { get; private set; }

    public static void ShowProgressWithInit(string status, int maximum, bool showCancel, bool show)
    {
        InitCounter(maximum, false);
        Status = status;
        CancelVisible = showCancel;
        Visible = show;
    }

    public static void InitCounter(int maximum, bool show)
    {
        Maximum = maximum;
        Counter = 0;
        if (show)
        {
            Visible = true;
        }
    }

    public static void IncrementProgressCounter(bool updateStatus)
    {
        Counter++;
    }

    public static void SetStatus(string status)
    {
        Status = status;
    }

    /// <summary>
    /// The user's cancel; there is no window to cancel from.
    /// </summary>
    public static bool WasTerminatedByUser()
    {
        return false;
    }

    public static void HideCancel()
    {
        CancelVisible = false;
    }

    public static void Hide()
    {
        Visible = false;
    }

    /// <summary>
    /// The text under the status (e.g. "3/10").
    /// </summary>
    public static string Comment { get; private set; } = "";

    /// <summary>
    /// Whether the bar runs without a known end (marquee).
    /// </summary>
    public static bool Marquee { get; private set; }

    /// <summary>
    /// Whether later status and comment calls may change what is shown.
    /// </summary>
    public static bool AllowProgressChange { get; set; } = true;

    public static void ShowProgress(string status)
    {
        ShowProgress(status, true, false);
    }

    public static void ShowProgress(string status, bool show, bool showCancel)
    {
        Status = status;
        CancelVisible = showCancel;
        Visible = show;
    }

    public static void InitCounter(int maximum)
    {
        InitCounter(maximum, false);
    }

    public static void IncrementProgressCounter()
    {
        IncrementProgressCounter(true);
    }

    public static void SetComment(string comment)
    {
        Comment = comment;
    }

    public static void SetComment(string comment, bool show)
    {
        Comment = comment;
        if (show)
        {
            Visible = true;
        }
    }

    public static void SetProgressMargue(bool marquee, bool show)
    {
        Marquee = marquee;
        if (show)
        {
            Visible = true;
        }
    }

    /// <summary>
    /// Hides the progress; the flag says whether its status and comment are cleared too.
    /// </summary>
    public static void Hide(bool reset)
    {
        Hide();
        if (reset)
        {
            Status = "";
            Comment = "";
        }
    }
}
