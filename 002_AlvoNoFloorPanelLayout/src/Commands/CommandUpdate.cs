/*
 * Opens the update download page from a Revit command that never changes the model. Execute passes
 * straight to Start, which asks GetUpdateURL for the address and hands it to the web helper.
 * GetUpdateURL prefers an "UpdateUrl" parameter of the current component and otherwise uses the
 * static field.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using AlvoNo.Utilities.WebUtils;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    /// <summary>
    /// ReadOnly mode lets Revit run this without a model transaction, because only a link is
    /// opened.
    /// </summary>
    [Transaction(TransactionMode.ReadOnly)]
    [Journaling(JournalingMode.NoCommandData)]
    public class CommandUpdate : IExternalCommand,
                                 ISmartRevitAppWithResult
    {
        public static string UpdateUrl = "http://www.downloads.example/Smart-Floors-download-page/";

        public Result Execute(ExternalCommandData commandData,
                              ref string message,
                              ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            HttpLinkLauncher.OpenLink(GetUpdateURL());
            return Result.Succeeded;
        }

        public static string GetUpdateURL()
        {
            // Only null falls through, so an empty parameter value is still returned as the
            // address.
            if (CurrentComponent.Component.Parameters.GetValue("UpdateUrl") != null)
                return CurrentComponent.Component.Parameters.GetValue("UpdateUrl");

            // The field is public and not readonly, so other code can change this fallback at run
            // time.
            return UpdateUrl;
        }
    }
}
