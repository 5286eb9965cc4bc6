/*
 * Launches the RoomPlacementConfiguration action: Start builds a fully qualified Core, gives it
 * the UIApplication, the action name and an empty parameter, runs it and passes its Result back to
 * Revit through Execute.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using AlvoNo.Revit.RAS.Classes;
using Microsoft.Win32;
using Autodesk.Revit;
using Ac.AppApi.Controllers.Interfaces;

namespace AlvoNo.Revit.RAS.Commands
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandRoomPlacementConfiguration : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(
          ExternalCommandData commandData,
          ref string message,
          Autodesk.Revit.DB.ElementSet elements)
        {
            return Start(commandData.Application);
        }
         
        public Result Start(UIApplication UiApp)
        {
            AlvoNo.Revit.RAS.Core.Core core = new AlvoNo.Revit.RAS.Core.Core(); core.uiApp = UiApp;
            core.action = "RoomPlacementConfiguration"; 
            core.actionParam = "";
            // Result is read only after Start has returned, so it reflects the outcome of this
            // run.
            core.Start();
            return core.Result;
        }
         
        /// <summary>
        /// Keeps the command enabled whatever is selected.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }


    }

}
