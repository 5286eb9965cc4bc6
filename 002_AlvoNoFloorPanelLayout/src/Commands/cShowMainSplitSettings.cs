/*
 * Runs the "cShowMainSplitSettings" action by passing it to Core.Core. Revit's Execute and the
 * static Execute both reach Start. Start creates a Core.Core with the application, the action key,
 * a localized transaction name and an empty parameter, runs it, and returns its Result.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cShowMainSplitSettings : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        /// <summary>
        /// Entry point for code that has only a UIApplication; a new stateless instance is enough
        /// to call Start.
        /// </summary>
        public static Result Execute(UIApplication UiApp)
        {
            cShowMainSplitSettings action = new cShowMainSplitSettings();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cShowMainSplitSettings", TransactionName = Ac.Mui.Localization.GetString("cShowMainSplitSettings"), actionParam = "" };
            action.Start();
            // Result is read after Start has finished, so it belongs to this run.
            return action.Result;
        }
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // if you want this command be available all the time just return true;
            return true;
        }
    }
}
