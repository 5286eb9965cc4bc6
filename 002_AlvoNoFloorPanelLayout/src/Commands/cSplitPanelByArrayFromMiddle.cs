/*
 * Runs the "cSplitPanelByArrayFromMiddle" action through Core.Core. Execute from Revit and the
 * static Execute both end in Start. Start builds one Core.Core with the UI application, the action
 * key, a localized transaction name and an empty parameter, runs it, and returns its Result.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using System.Text;
    using Result = Autodesk.Revit.UI.Result;

    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cSplitPanelByArrayFromMiddle : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        /// <summary>
        /// Static overload for code that has a UIApplication but no ExternalCommandData; a new
        /// stateless instance is enough.
        /// </summary>
        public static Result Execute(UIApplication UiApp)
        {
            cSplitPanelByArrayFromMiddle action = new cSplitPanelByArrayFromMiddle();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cSplitPanelByArrayFromMiddle", TransactionName = Ac.Mui.Localization.GetString("cSplitPanelByArrayFromMiddle"), actionParam = "" };
            action.Start();
            // Read after Start has finished, so the value returned belongs to this run.
            return action.Result;
        }
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // if you want this command be available all the time just return true;
            return true;
        }
    }
}
