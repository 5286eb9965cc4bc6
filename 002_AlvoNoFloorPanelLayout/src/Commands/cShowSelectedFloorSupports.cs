/*
 * Starts the "cShowSelectedFloorSupports" action through Core.Core. Execute from Revit and the
 * static Execute from other code both end in Start. Start sets up a Core.Core for this action with
 * a localized transaction name and no parameter, runs it, and passes its Result back.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cShowSelectedFloorSupports : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        /// <summary>
        /// Gives code that holds only a UIApplication a way to run the command; the instance it
        /// creates holds no state.
        /// </summary>
        public static Result Execute(UIApplication UiApp)
        {
            cShowSelectedFloorSupports action = new cShowSelectedFloorSupports();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            // The class name serves as both the action key and the localization key; actionParam
            // stays empty.
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cShowSelectedFloorSupports", TransactionName = Ac.Mui.Localization.GetString("cShowSelectedFloorSupports"), actionParam = "" };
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
