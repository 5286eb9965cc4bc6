using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace AlvoNo.Revit.Extentions.Common.Forms;

/// <summary>
/// Revit's main window as the owner of an add-in's window, so the add-in's window stays above it.
/// </summary>
public class FormWrapper : IWin32Window
{
    public FormWrapper()
    {
        Handle = Process.GetCurrentProcess().MainWindowHandle;
    }

    public IntPtr Handle { get; }
}
