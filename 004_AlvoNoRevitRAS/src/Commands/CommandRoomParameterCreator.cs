/*
 * Starts the RoomParameterCreator action through Core: Execute discards the message and element
 * set and forwards the UIApplication to Start, which fills Core's fields, calls its Start and
 * returns its Result.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using AlvoNo.Revit.RAS.Classes;
using Microsoft.Win32;
using Autodesk.Revit;
using AlvoNo.Revit.RAS.Core;
using Ac.AppApi.Controllers.Interfaces;

namespace AlvoNo.Revit.RAS.Commands
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandRoomParameterCreator : IExternalCommand, ISmartRevitAppWithResult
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
            Core.Core core = new Core.Core();
            // A new Core per run means no settings carry over from a previous invocation;
            // actionParam is left empty for this action.
            core.uiApp = UiApp; core.action = "RoomParameterCreator"; 
            core.actionParam = "";           
            core.Start();
            return core.Result;
        }

         
        /// <summary>
        /// Returns true for any application and category set.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    };

  
}
