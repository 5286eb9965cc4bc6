using System.Diagnostics;
using System.Windows.Interop;

namespace AlvoNo.Common.UI
{
    public static class RevitOwnerWindowHandler
    {
        /// <summary>
        /// Makes the host's main window the owner of the window, so it stays above it.
        /// </summary>
        public static void SetOwner(System.Windows.Window window)
        {
            new WindowInteropHelper(window) { Owner = Process.GetCurrentProcess().MainWindowHandle };
        }
    }
}
