/*
 * Runs the SolidSolidCut action: Execute forwards the UIApplication to Start, which configures and
 * starts a new Core and returns its Result as the command outcome.
 */
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Microsoft.Win32;

using Autodesk.Revit;
using Ac.AppApi.Controllers.Interfaces;

namespace AlvoNo.Revit.RAS.Commands
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class commandSolidSolidCut : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(
         ExternalCommandData commandData,
         ref string message,
         Autodesk.Revit.DB.ElementSet elements)
        {
            return Start(commandData.Application );
        }

        public Result Start(UIApplication UiApp)
        {
            // Each invocation gets its own Core, so nothing from an earlier cut run is reused.
            AlvoNo.Revit.RAS.Core.Core core = new AlvoNo.Revit.RAS.Core.Core();core.uiApp = UiApp;
            core.action = "SolidSolidCut";
            core.actionParam = "";
            core.Start();
            return core.Result;
        }


        /// <summary>
        /// No availability check; true for any selection.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    };
    
}
