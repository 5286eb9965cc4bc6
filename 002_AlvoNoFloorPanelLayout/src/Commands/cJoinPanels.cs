/*
 * Ribbon command that runs the "cJoinPanels" action of Core.Core. Revit's Execute and the static
 * Execute(UIApplication) both end in Start. Start builds a new Core.Core on each call, runs it and
 * returns its Result.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using System.Text;

    /// <summary>
    /// In Manual transaction mode Revit opens no transaction around Execute, so any model change
    /// depends on what Core.Core does.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cJoinPanels : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        /// <summary>
        /// Lets code that holds only a UIApplication run the command, using a new instance because
        /// Start is an instance method.
        /// </summary>
        public static Result Execute(UIApplication UiApp)
        {
            cJoinPanels action = new cJoinPanels();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            // The action key and the localization key are the same string, and actionParam stays
            // empty.
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cJoinPanels", TransactionName = Ac.Mui.Localization.GetString("cJoinPanels"), actionParam = "" };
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
