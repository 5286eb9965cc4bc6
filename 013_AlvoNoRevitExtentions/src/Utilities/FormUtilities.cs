using System.Linq;
using System.Windows.Forms;

namespace AlvoNo.Revit.Extentions.Utilities;

/// <summary>
/// The add-ins' open windows, found by their names.
/// </summary>
public static class FormUtilities
{
    /// <summary>
    /// The open window of that name, or null.
    /// </summary>
    public static Form GetFormOpen(string name)
    {
        return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == name);
    }

    /// <summary>
    /// Brings the window to the front, restoring it when minimized.
    /// </summary>
    public static void ActivateForm(Form form)
    {
        if (form.WindowState == FormWindowState.Minimized)
        {
            form.WindowState = FormWindowState.Normal;
        }
        form.Activate();
    }

    /// <summary>
    /// Closes the open window of that name, if there is one.
    /// </summary>
    public static void CloseForm(string name)
    {
        GetFormOpen(name)?.Close();
    }
}
