/*
 * Shows a modal settings dialog and turns its outcome into a Revit command result.
 */
using AlvoNo.Revit.SmartFloors.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;

namespace AlvoNo.Revit.SmartFloors.ExternalCommands;

public class ExternalCommandVoidSpacingDataConfiguration
{
    public static Result ConfigureVoidSpacingData(UIApplication uiApp, ref string message, ElementSet elements)
    {
        try
        {
            LoadSettingsForm loadSettingsForm = new();
            // Only an OK close counts as success; closing the dialog any other way returns
            // Cancelled.
            if (loadSettingsForm.ShowDialog() == DialogResult.OK)
            {
                return Result.Succeeded;
            }
            return Result.Cancelled;
        }
        catch
        {
            // Any exception while creating or showing the form is also reported as Cancelled, not
            // Failed.
            return Result.Cancelled;
        }
    }
}
