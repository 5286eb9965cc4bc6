/*
 * Starts the "cPathConfiguration" action through Core.Core. Execute from Revit and the static
 * Execute both lead to Start. Start sets up a Core.Core for that action with a localized
 * transaction name and no parameter, runs it and passes its Result back.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using System.Text;

    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for this command, so any changes
    /// depend on what Core.Core does.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cPathConfiguration : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        public static Result Execute(UIApplication UiApp)
        {
            cPathConfiguration action = new cPathConfiguration();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            // The action string doubles as the localization key for the transaction name.
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cPathConfiguration", TransactionName = Ac.Mui.Localization.GetString("cPathConfiguration"), actionParam = "" };
            action.Start();
            return action.Result;
        }
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // if you want this command be available all the time just return true;
            return true;
        }
    }
}
