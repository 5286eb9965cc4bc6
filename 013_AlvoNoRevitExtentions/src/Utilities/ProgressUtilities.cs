using AlvoNo.ProgressBar;

namespace AlvoNo.Revit.Extentions.Utilities;

/// <summary>
/// The progress of a long command, kept by the session's progress (AlvoNo.ProgressBar.Progress).
/// </summary>
public static class ProgressUtilities
{
    public static void ShowProgressWithInit(string status, int maximum, bool showCancel, bool show)
    {
        Progress.ProgressInit(maximum);
        ShowProgress(status, show, showCancel);
    }

    public static void InitCounter(int maximum, bool show)
    {
        Progress.ProgressInit(maximum);
        if (show)
        {
            Show();
        }
    }

    public static void IncrementProgressCounter(bool updateStatus)
    {
        Progress.ProgressNext();
    }

    public static void SetStatus(string status)
    {
        Progress.SetStatus(status);
    }

    public static bool WasTerminatedByUser()
    {
        return Progress.WasTerminatedByUser;
    }

    public static void HideCancel()
    {
        Progress.HideCancelButton();
    }

    public static void Hide()
    {
        Progress.Hide();
    }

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
        Progress.SetStatus(status);
        if (show)
        {
            Progress.Show(status, false, showCancel);
        }
        else
        {
            Progress.Hide();
        }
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
        Progress.SetComment(comment);
    }

    public static void SetComment(string comment, bool show)
    {
        Progress.SetComment(comment);
        if (show)
        {
            Show();
        }
    }

    public static void SetProgressMargue(bool marquee, bool show)
    {
        if (marquee)
        {
            Progress.ProgressMargue();
        }
        if (show)
        {
            Show();
        }
    }

    /// <summary>
    /// Hides the progress; the flag says whether its comment is cleared too.
    /// </summary>
    public static void Hide(bool reset)
    {
        Progress.Hide(reset);
    }

    // Shows the progress as it stands (its cancel button unchanged).
    private static void Show()
    {
        Progress.Show("", false, Progress.CancelButtonVisible);
    }
}
