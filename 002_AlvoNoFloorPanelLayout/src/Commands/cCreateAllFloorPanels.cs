/*
 * Runs the "cCreateAllFloorPanels" action as a Revit command. Revit's Execute and the static
 * Execute both reach Start, which fills a new Core with the UI application, action key and
 * localized transaction name, runs it and hands back Core's Result.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Ac.AppApi.Controllers.Interfaces;

using Ac.Mui;

namespace AlvoNo.FloorPanelLayout.Commands
{
    /// <summary>
    /// Because transactions are manual, Core must open one before it can modify the document.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cCreateAllFloorPanels : IExternalCommand, ISmartRevitAppWithResult
    {
        #region IExternalCommand item

        /// <summary>Method IExternalCommand.Execute</summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Only the UIApplication is passed on; message and elements are not used.
            return Start(commandData.Application);
        }

        public static Result Execute(UIApplication UiApp)
        {
            var obj = new cCreateAllFloorPanels();
            return obj.Start(UiApp);
        }

        public Result Start(UIApplication UiApp)
        {
            var core = new AlvoNo.FloorPanelLayout.Core.Core
                { uiApp = UiApp, action = "cCreateAllFloorPanels", 
                    TransactionName = Localization.GetString("cCreateAllFloorPanels"), actionParam = "" };
            core.Start();
            return core.Result;
        }

        #endregion

        /// <summary>Method IsCommandAvailable</summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Reports the command available for any application and selection.
            return true;
        }
    }
}
