/*
 * Command that starts the "cJoinSplitedPanels" action through Core.Core. Both Execute overloads
 * lead to Start, which fills in the application, the action key, a localized transaction name and
 * an empty parameter, then runs the action and passes its Result back.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cJoinSplitedPanels : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        /// <summary>
        /// Entry point for callers without ExternalCommandData; the instance it creates holds no
        /// state, so each call starts fresh.
        /// </summary>
        public static Result Execute(UIApplication UiApp)
        {
            cJoinSplitedPanels action = new cJoinSplitedPanels();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cJoinSplitedPanels", TransactionName = Ac.Mui.Localization.GetString("cJoinSplitedPanels"), actionParam = "" };
            // Start must run before Result is read on the next line, so the value returned belongs
            // to this run.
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
