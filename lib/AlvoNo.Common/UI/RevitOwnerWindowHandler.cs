using System;

namespace AlvoNo.Common.UI
{
    /// <summary>
    /// The Revit main window as the owner of a dialog. Outside Revit there is no such window: the
    /// handle is empty and the dialog has no owner.
    /// </summary>
    public class RevitOwnerWindowHandler : System.Windows.Forms.IWin32Window
    {
        public IntPtr Handle => IntPtr.Zero;
    }
}
