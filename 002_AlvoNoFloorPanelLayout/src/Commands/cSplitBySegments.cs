/*
 * Command that starts the "cSplitBySegments" action through Core.Core. Revit's Execute and the
 * static Execute both reach Start. Start builds a Core.Core with the application, action key,
 * localized transaction name and no parameter, runs it and returns its Result.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for this command, so any changes
    /// depend on what Core.Core does.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cSplitBySegments : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        public static Result Execute(UIApplication UiApp)
        {
            cSplitBySegments action = new cSplitBySegments();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            // The action string doubles as the localization key, so renaming it changes both the
            // action and the transaction name.
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cSplitBySegments", TransactionName = Ac.Mui.Localization.GetString("cSplitBySegments"), actionParam = "" };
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
