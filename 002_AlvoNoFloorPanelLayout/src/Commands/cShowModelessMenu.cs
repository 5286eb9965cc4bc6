/*
 * Command that starts the "cShowModelessMenu" action through Core.Core and is always enabled.
 * Revit's Execute forwards to the static Execute, which makes a new instance and calls Start.
 * Start runs a Core.Core set up for that action and returns its Result.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cShowModelessMenu : IExternalCommand, IExternalCommandAvailability, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Forwards to the static overload, so every entry point ends in Start on a new
            // instance.
            return Execute(commandData.Application);
        }
        public static Result Execute(UIApplication UiApp)
        {
            cShowModelessMenu action = new cShowModelessMenu();
            return action.Start(UiApp);
        }
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Ignores both arguments and always allows the command.
            return true;
        }
        public Result Start(UIApplication UiApp)
        {
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cShowModelessMenu", TransactionName = Ac.Mui.Localization.GetString("cShowModelessMenu"), actionParam = "" };
            action.Start();
            return action.Result;
        }
    }
}
