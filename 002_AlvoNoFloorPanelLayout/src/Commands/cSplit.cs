/*
 * Runs the "cSplit" action by handing it to Core.Core. Both Execute overloads lead to Start. Start
 * creates one Core.Core with the UI application, the action key, a localized transaction name and
 * an empty parameter, runs it, and returns its Result.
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
    public class cSplit : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        /// <summary>
        /// Static entry for callers without ExternalCommandData; it needs an instance only because
        /// Start is not static.
        /// </summary>
        public static Result Execute(UIApplication UiApp)
        {
            cSplit action = new cSplit();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cSplit", TransactionName = Ac.Mui.Localization.GetString("cSplit"), actionParam = "" };
            // Start has to finish before Result is read, so the value returned describes this run.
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
