/*
 * Runs the "cDeleteAllFloorPanels" action as a Revit command. Both Execute overloads forward to
 * Start, which sets up a new Core with the UI application, action key and localized transaction
 * name, calls Core.Start and returns Core.Result.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Ac.AppApi.Controllers.Interfaces;

using Ac.Mui;

namespace AlvoNo.FloorPanelLayout.Commands
{
    /// <summary>
    /// Revit opens no transaction in manual mode, so any deletion needs a transaction opened by
    /// Core.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cDeleteAllFloorPanels : IExternalCommand, ISmartRevitAppWithResult
    {
        #region IExternalCommand item

        /// <summary>
        /// message and elements are ignored; only the application reaches Start.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public static Result Execute(UIApplication UiApp)
        {
            var obj = new cDeleteAllFloorPanels();
            return obj.Start(UiApp);
        }

        public Result Start(UIApplication UiApp)
        {
            var core = new AlvoNo.FloorPanelLayout.Core.Core
                { uiApp = UiApp, action = "cDeleteAllFloorPanels", 
                    TransactionName = Localization.GetString("cDeleteAllFloorPanels"), actionParam = "" };
            // Core.Result is valid only after this call has returned.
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
