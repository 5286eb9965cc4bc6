using System.Collections.Generic;

namespace AlvoNo.Revit.Extentions.Utilities;

/// <summary>
/// Errors of the session that stop every command until Revit restarts.
/// </summary>
public static class GlobalErrorHandler
{
    public static List<string> Errors { get; } = new List<string>();

    public static bool HaveGlobalErrors()
    {
        return Errors.Count > 0;
    }
}
