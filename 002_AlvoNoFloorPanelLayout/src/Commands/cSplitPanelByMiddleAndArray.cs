/*
 * Starts the "cSplitPanelByMiddleAndArray" action through Core.Core. Execute from Revit and the
 * static Execute from other code both lead to Start. Start builds one Core.Core for this action
 * with a localized transaction name and an empty parameter, runs it, and returns its Result.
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
    public class cSplitPanelByMiddleAndArray : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        /// <summary>
        /// Static overload for code holding only a UIApplication; it creates a new instance because
        /// Start is an instance method.
        /// </summary>
        public static Result Execute(UIApplication UiApp)
        {
            cSplitPanelByMiddleAndArray action = new cSplitPanelByMiddleAndArray();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            // The class name serves as both the action key and the localization key for the
            // transaction name.
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cSplitPanelByMiddleAndArray", TransactionName = Ac.Mui.Localization.GetString("cSplitPanelByMiddleAndArray"), actionParam = "" };
            action.Start();
            // Start has run by now, so the Result returned describes this call.
            return action.Result;
        }
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // if you want this command be available all the time just return true;
            return true;
        }
    }
}
