/*
 * Runs the PlaceSpaceBySelectedRoom action from Revit: Execute hands only the UIApplication to
 * Start, which configures a fresh Core with that application and action name, starts it, and
 * returns whatever Result it holds afterwards.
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
    /// <summary>
    /// With manual transaction mode Revit opens no transaction itself, so any model change depends
    /// on transactions the started code opens.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandPlaceSpaceBySelectedRoom : IExternalCommand, ISmartRevitAppWithResult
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
            core.uiApp = UiApp;
            core.action = "PlaceSpaceBySelectedRoom";
            core.actionParam = "";
            core.Start();
            return core.Result;
        }

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
