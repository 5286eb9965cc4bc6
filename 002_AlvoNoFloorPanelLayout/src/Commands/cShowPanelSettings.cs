/*
 * Passes the "cShowPanelSettings" action to Core.Core. Both Execute overloads end in Start. Start
 * fills in the UI application, the action key, a transaction name from localization and an empty
 * parameter, then runs the action and returns its Result to the caller.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cShowPanelSettings : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        /// <summary>
        /// Static overload for callers without ExternalCommandData; it creates an instance only to
        /// reach Start.
        /// </summary>
        public static Result Execute(UIApplication UiApp)
        {
            cShowPanelSettings action = new cShowPanelSettings();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            // The same string keys both the action and the localized transaction name, so the two
            // must stay in step.
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cShowPanelSettings", TransactionName = Ac.Mui.Localization.GetString("cShowPanelSettings"), actionParam = "" };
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
