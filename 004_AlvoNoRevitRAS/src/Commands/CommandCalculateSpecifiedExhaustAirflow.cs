/*
 * Revit command entry point that forwards to Core.Core with the action
 * "CommandCalculateSpecifiedExhaustAirflow" and an empty parameter. The Result that Core holds
 * after its Start call becomes the command's result.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Ac.AppApi.Controllers.Interfaces;
using AlvoNo.Revit.RAS.Core;

namespace AlvoNo.Revit.RAS.Commands
{
    /// <summary>
    /// With TransactionMode.Manual, Revit opens no transaction for this command, so any model edit
    /// must be wrapped in one by the code it calls.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandCalculateSpecifiedExhaustAirflow : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {        
            Core.Core initModul = new Core.Core();
            initModul.uiApp = UiApp;
            initModul.action = "CommandCalculateSpecifiedExhaustAirflow";
            initModul.actionParam = "";
            initModul.Start();

            return initModul.Result;
        }

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }

    }
}
