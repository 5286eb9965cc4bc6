/*
 * Runs the "cModifySideCreatedPanels" action by passing it to Core.Core. Revit calls Execute,
 * other code can call the static Execute, and both reach Start. Start sets up a Core.Core with the
 * same string as its action and transaction-name key, runs it, and returns its Result.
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
    public class cModifySideCreatedPanels : IExternalCommand, ISmartRevitAppWithResult
    {
        /// <summary>
        /// The message and elements arguments are not used; only the UIApplication is passed on.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        public static Result Execute(UIApplication UiApp)
        {
            cModifySideCreatedPanels action = new cModifySideCreatedPanels();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            // The transaction name comes from a lookup keyed by the class name, so renaming the
            // class means changing both strings.
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cModifySideCreatedPanels", TransactionName = Ac.Mui.Localization.GetString("cModifySideCreatedPanels"), actionParam = "" };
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
