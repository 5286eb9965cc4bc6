namespace AlvoNo.Revit.Extentions.Utilities;

/// <summary>
/// Errors of the session that stop every command until Revit restarts. Nothing records such an
/// error, so no command is stopped.
/// </summary>
public static class GlobalErrorHandler
{
    public static bool HaveGlobalErrors()
    {
        return false;
    }
}
