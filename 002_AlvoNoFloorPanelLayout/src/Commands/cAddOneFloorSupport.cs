/*
 * Runs the "cAddOneFloorSupport" action as a Revit command. Start creates a Core, sets its
 * application, action key, localized transaction name and an empty action parameter, runs it, and
 * passes its Result back to whichever Execute called it.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Ac.AppApi.Controllers.Interfaces;

using AlvoNo.FloorPanelLayout.Core;

using Ac.Mui;

namespace AlvoNo.FloorPanelLayout.Commands
{
    /// <summary>
    /// Revit opens no transaction under manual mode, so Core must open its own before changing the
    /// document.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cAddOneFloorSupport : IExternalCommand, ISmartRevitAppWithResult
    {
        #region IExternalCommand item

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        /// <summary>
        /// A new instance is created per call, so no state carries over between runs.
        /// </summary>
        public static Result Execute(UIApplication UiApp)
        {
            var obj = new cAddOneFloorSupport();
            return obj.Start(UiApp);
        }

        public Result Start(UIApplication UiApp)
        {
            // The transaction name is looked up under the same key used as the action string.
            var core = new AlvoNo.FloorPanelLayout.Core.Core
            {
                uiApp = UiApp, action = "cAddOneFloorSupport", TransactionName = Localization.GetString("cAddOneFloorSupport"),
                actionParam = ""
            };
            core.Start();
            return core.Result;
        }

        #endregion

        /// <summary>Method IsCommandAvailable</summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Returns true for any input.
            return true;
        }
    }
}
