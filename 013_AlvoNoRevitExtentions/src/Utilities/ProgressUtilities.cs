using AlvoNo.ProgressBar;

namespace AlvoNo.Revit.Extentions.Utilities;

/// <summary>
/// The commands' way to the shared progress.
/// </summary>
public static class ProgressUtilities
{
    public static void Hide()
    {
        Progress.Hide();
    }
}
