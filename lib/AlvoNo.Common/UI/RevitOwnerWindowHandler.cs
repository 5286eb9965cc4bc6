using System;
using System.Diagnostics;
using System.Windows.Interop;

namespace AlvoNo.Common.UI;

/// <summary>
/// The host's main window as the owner of the add-ins' windows.
/// </summary>
public class RevitOwnerWindowHandler : System.Windows.Forms.IWin32Window
{
    public IntPtr Handle => IntPtr.Zero;

    /// <summary>
    /// Makes the host's main window the owner of the window, so it stays above it.
    /// </summary>
    public static void SetOwner(System.Windows.Window window)
    {
        new WindowInteropHelper(window) { Owner = Process.GetCurrentProcess().MainWindowHandle };
    }
}
