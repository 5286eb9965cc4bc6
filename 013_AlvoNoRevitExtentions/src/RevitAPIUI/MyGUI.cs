using System.Windows.Forms;

namespace AlvoNo.Revit.Extentions.RevitAPIUI;

/// <summary>
/// Placement of dialogs on screen.
/// </summary>
public static class MyGUI
{
    /// <summary>
    /// Opens the dialog at the mouse pointer.
    /// </summary>
    public static void SetFormLocationByMouse(Form form)
    {
        form.StartPosition = FormStartPosition.Manual;
        form.Location = Cursor.Position;
    }
}
