/*
 * Runs the "cAddFloorSupports" action as a Revit command. Both Execute entry points reach Start,
 * which gives a new Core the UI application, the action key and a localized transaction name, then
 * returns Core's Result.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Ac.AppApi.Controllers.Interfaces;


using Ac.Mui;

namespace AlvoNo.FloorPanelLayout.Commands
{
    /// <summary>
    /// With manual transaction mode Revit opens no transaction, so any model change must come from
    /// transactions Core opens.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cAddFloorSupports : IExternalCommand, ISmartRevitAppWithResult
    {
        #region IExternalCommand item

        /// <summary>
        /// Only the application is forwarded; message and elements are never written.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public static Result Execute(UIApplication UiApp)
        {
            var obj = new cAddFloorSupports();
            return obj.Start(UiApp);
        }

        public Result Start(UIApplication UiApp)
        {
            var core = new AlvoNo.FloorPanelLayout.Core.Core
                { uiApp = UiApp, action = "cAddFloorSupports", 
                    TransactionName = Localization.GetString("cAddFloorSupports"), actionParam = "" };
            core.Start();
            return core.Result;
        }

        #endregion

        /// <summary>Method IsCommandAvailable</summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Reports availability as true whatever application or categories are passed.
            return true;
        }
    }
}
