/*
 * Command that hands the "cModifySidePanelsLayout" action to Core.Core. Execute for Revit and the
 * static Execute for other callers both go through Start. Start creates one Core.Core with the UI
 * application, action key, localized transaction name and an empty parameter, runs it, and returns
 * whatever Result it reports.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cModifySidePanelsLayout : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        /// <summary>
        /// Static overload for code that has a UIApplication but no ExternalCommandData.
        /// </summary>
        public static Result Execute(UIApplication UiApp)
        {
            cModifySidePanelsLayout action = new cModifySidePanelsLayout();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cModifySidePanelsLayout", TransactionName = Ac.Mui.Localization.GetString("cModifySidePanelsLayout"), actionParam = "" };
            // Start runs before Result is read, so the value returned comes from this call's
            // Core.Core.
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
