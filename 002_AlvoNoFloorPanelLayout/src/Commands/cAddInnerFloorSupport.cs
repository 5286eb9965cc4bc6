/*
 * Runs the "cAddInnerFloorSupport" action as a Revit command. Revit's Execute and the static
 * Execute both end in Start, which configures a fresh Core, starts it and returns the Result Core
 * holds afterwards.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Ac.AppApi.Controllers.Interfaces;

using Ac.Mui;

namespace AlvoNo.FloorPanelLayout.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cAddInnerFloorSupport : IExternalCommand, ISmartRevitAppWithResult
    {
        #region IExternalCommand item

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        /// <summary>
        /// Lets other code run the command from a UIApplication alone, on a new instance each time.
        /// </summary>
        public static Result Execute(UIApplication UiApp)
        {
            var obj = new cAddInnerFloorSupport();
            return obj.Start(UiApp);
        }

        public Result Start(UIApplication UiApp)
        {
            // The action key and the localization key are the same text, and actionParam is left
            // empty.
            var core = new AlvoNo.FloorPanelLayout.Core.Core
                { uiApp = UiApp, action = "cAddInnerFloorSupport", 
                    TransactionName = Localization.GetString("cAddInnerFloorSupport"), actionParam = "" };
            // Result is read only after Start returns, so it is whatever Core set while running.
            core.Start();
            return core.Result;
        }

        #endregion

        /// <summary>Method IsCommandAvailable</summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
