/*
 * Command that runs the "cShowPanelSplitSettings" action through Core.Core. Revit's Execute and
 * the static Execute both go through Start. Start builds a new Core.Core each time with the
 * application, action key, localized transaction name and an empty parameter, runs it, and returns
 * its Result.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    /// <summary>
    /// Manual transaction mode means Revit opens no transaction around Execute; any change to the
    /// model depends on what Core.Core does.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cShowPanelSplitSettings : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        public static Result Execute(UIApplication UiApp)
        {
            cShowPanelSplitSettings action = new cShowPanelSplitSettings();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cShowPanelSplitSettings", TransactionName = Ac.Mui.Localization.GetString("cShowPanelSplitSettings"), actionParam = "" };
            action.Start();
            // The value returned comes from Core.Core after Start has finished.
            return action.Result;
        }
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // if you want this command be available all the time just return true;
            return true;
        }
    }
}
