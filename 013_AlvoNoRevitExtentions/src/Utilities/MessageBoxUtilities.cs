using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.Extentions.Utilities;

/// <summary>
/// Messages to the user, shown as Revit task dialogs titled with the package's name.
/// </summary>
public static class MessageBoxUtilities
{
    /// <summary>
    /// Shows the message; with hideProgress set, the progress window is hidden first so it does not cover it.
    /// </summary>
    public static void ShowMessage1(string message, MessageBoxIcon icon, bool hideProgress = false)
    {
        if (hideProgress)
        {
            ProgressUtilities.Hide();
        }
        TaskDialog.Show(CurrentPackage.Package.DisplayName, message);
    }

    public static DialogResult ShowMessageYesNo(string message)
    {
        var result = TaskDialog.Show(CurrentPackage.Package.DisplayName, message, TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No);
        return result == TaskDialogResult.Yes ? DialogResult.Yes : DialogResult.No;
    }
}
