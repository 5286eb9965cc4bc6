/*
 * Opens the SpacePlacementConfiguration action through Core; Execute ignores its message and
 * element arguments and delegates to Start, which sets up and runs a Core instance and returns its
 * Result.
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
    public class CommandSpacePlacementConfiguration : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(
          ExternalCommandData commandData,
          ref string message,
          Autodesk.Revit.DB.ElementSet elements)
        {
            return Start(commandData.Application);
        }
         
        /// <summary>
        /// Start is public via ISmartRevitAppWithResult, so the action can also be run with a
        /// UIApplication directly, without ExternalCommandData.
        /// </summary>
        public Result Start(UIApplication UiApp)
        {
            AlvoNo.Revit.RAS.Core.Core core = new AlvoNo.Revit.RAS.Core.Core(); core.uiApp = UiApp;
            core.action = "SpacePlacementConfiguration"; 
            core.actionParam = "";
            core.Start();
            return core.Result;
        }
         
        /// <summary>
        /// Enabled in every context.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }


    }

}
