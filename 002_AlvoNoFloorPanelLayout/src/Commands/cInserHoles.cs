/*
 * Runs the "cInserHoles" action as a Revit command. Both Execute overloads delegate to Start,
 * which configures a new Core with the UI application, action key and localized transaction name,
 * runs it and returns Core's Result.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Ac.AppApi.Controllers.Interfaces;

using Ac.Mui;

namespace AlvoNo.FloorPanelLayout.Commands
{
    /// <summary>
    /// Manual transaction mode: Revit opens no transaction, so Core must open one to change the
    /// model.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cInserHoles : IExternalCommand, ISmartRevitAppWithResult
    {
        #region IExternalCommand item

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        /// <summary>
        /// Creates a new instance per call, so it needs only a UIApplication.
        /// </summary>
        public static Result Execute(UIApplication UiApp)
        {
            var obj = new cInserHoles();
            return obj.Start(UiApp);
        }

        public Result Start(UIApplication UiApp)
        {
            var core = new AlvoNo.FloorPanelLayout.Core.Core
            {
            uiApp = UiApp, action = "cInserHoles", TransactionName = Localization.GetString("cInserHoles"), actionParam = "" };
            core.Start();
            return core.Result;
        }

        #endregion

        /// <summary>Method IsCommandAvailable</summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Reports the command as available for any input.
            return true;
        }
    }
}
