/*
 * Runs the "cSplitPanelByFirstToSecondWithOffset" action by handing it to Core.Core. Revit's
 * Execute and the static Execute both reach Start. Start creates a new Core.Core with the UI
 * application, action key, localized transaction name and an empty parameter, runs it, and passes
 * its Result back.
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
    public class cSplitPanelByFirstToSecondWithOffset : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        /// <summary>
        /// Entry point for callers without ExternalCommandData; the instance it makes holds no
        /// state of its own.
        /// </summary>
        public static Result Execute(UIApplication UiApp)
        {
            cSplitPanelByFirstToSecondWithOffset action = new cSplitPanelByFirstToSecondWithOffset();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            // actionParam is empty here too, so any offset has to come from Core.Core's own
            // handling of this action key.
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cSplitPanelByFirstToSecondWithOffset", TransactionName = Ac.Mui.Localization.GetString("cSplitPanelByFirstToSecondWithOffset"), actionParam = "" };
            action.Start();
            // The value comes from Core.Core after Start returns.
            return action.Result;
        }
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // if you want this command be available all the time just return true;
            return true;
        }
    }
}
