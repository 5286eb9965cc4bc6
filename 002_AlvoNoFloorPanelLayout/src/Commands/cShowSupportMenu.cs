/*
 * Command that runs the "cShowSupportMenu" action through Core.Core and is always enabled. Revit's
 * Execute forwards to the static Execute, which makes a new instance and calls Start. Start builds
 * and runs a Core.Core for that action and returns its Result.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cShowSupportMenu : IExternalCommand, IExternalCommandAvailability, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Goes through the static overload, so Start runs on a new instance rather than on
            // this one.
            return Execute(commandData.Application);
        }
        public static Result Execute(UIApplication UiApp)
        {
            cShowSupportMenu action = new cShowSupportMenu();
            return action.Start(UiApp);
        }
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Always true, so this check never disables the command.
            return true;
        }
        public Result Start(UIApplication UiApp)
        {
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cShowSupportMenu", TransactionName = Ac.Mui.Localization.GetString("cShowSupportMenu"), actionParam = "" };
            action.Start();
            return action.Result;
        }
    }
}
