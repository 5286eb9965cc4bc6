using System.Diagnostics;

namespace AlvoNo.Utilities.WebUtils;

/// <summary>
/// Opens a web link in the program the system has for it.
/// </summary>
public static class HttpLinkLauncher
{
    /// <summary>
    /// Hands the link to the system; an empty link opens nothing. Returns the started process, or
    /// null when the system started none.
    /// </summary>
    public static Process OpenLink(string url)
    {
        if (string.IsNullOrWhiteSpace(url))
        {
            return null;
        }
        return Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
    }
}
