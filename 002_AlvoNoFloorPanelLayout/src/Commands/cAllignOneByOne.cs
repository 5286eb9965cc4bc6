/*
 * Runs the "cAllignOneByOne" action as a Revit command. Execute from Revit, or the static Execute,
 * goes to Start, which sets up a fresh Core with the application and the action key, runs it, and
 * returns the Result Core set.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Ac.AppApi.Controllers.Interfaces;

using Ac.Mui;

namespace AlvoNo.FloorPanelLayout.Commands
{
    /// <summary>
    /// With manual transactions, any document edit must happen inside a transaction Core opens.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cAllignOneByOne : IExternalCommand, ISmartRevitAppWithResult
    {
        #region IExternalCommand item

        /// <summary>
        /// message and elements stay untouched; only the UIApplication travels on.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public static Result Execute(UIApplication UiApp)
        {
            var obj = new cAllignOneByOne();
            return obj.Start(UiApp);
        }

        public Result Start(UIApplication UiApp)
        {
            var core = new AlvoNo.FloorPanelLayout.Core.Core
                { uiApp = UiApp, action = "cAllignOneByOne", 
                    TransactionName = Localization.GetString("cAllignOneByOne"), actionParam = "" };
            core.Start();
            return core.Result;
        }

        #endregion

        /// <summary>Method IsCommandAvailable</summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Availability is reported as true for every application and selection.
            return true;
        }
    }
}
