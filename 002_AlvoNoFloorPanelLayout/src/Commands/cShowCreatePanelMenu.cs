/*
 * Command that runs the "cShowCreatePanelMenu" action through Core.Core and is always enabled.
 * Revit's Execute forwards to the static Execute, which makes a new instance and calls Start.
 * Start builds a Core.Core with a localized transaction name, runs it, and returns its Result.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using System.Text;

    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cShowCreatePanelMenu : IExternalCommand, IExternalCommandAvailability, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Goes through the static overload, so Start runs on a new instance rather than on
            // this one; since the class holds no state, the outcome is the same.
            return Execute(commandData.Application);
        }
        public static Result Execute(UIApplication UiApp)
        {
            cShowCreatePanelMenu action = new cShowCreatePanelMenu();
            return action.Start(UiApp);
        }
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Returns true for any application state and selection, so this check never disables
            // the command.
            return true;
        }
        public Result Start(UIApplication UiApp)
        {
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cShowCreatePanelMenu", TransactionName = Ac.Mui.Localization.GetString("cShowCreatePanelMenu"), actionParam = "" };
            action.Start();
            return action.Result;
        }
    }
}
