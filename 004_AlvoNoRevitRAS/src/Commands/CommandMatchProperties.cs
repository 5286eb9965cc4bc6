/*
 * Revit command for the "MatchProperties" action, carried out by a freshly built Core.Core. Core
 * gets the UIApplication and an empty parameter before Start, and its Result is returned.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Ac.AppApi.Controllers.Interfaces;
using AlvoNo.Revit.RAS.Core;

namespace AlvoNo.Revit.RAS.Commands
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandMatchProperties : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {        
            Core.Core initModul = new Core.Core();
            initModul.uiApp = UiApp;
            initModul.action = "MatchProperties";
            initModul.actionParam = "";
            initModul.Start();

            return initModul.Result;
        }

        /// <summary>
        /// Returns true unconditionally; neither the application data nor the selected categories
        /// are inspected, so this check never greys out the command.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }

    }
}
