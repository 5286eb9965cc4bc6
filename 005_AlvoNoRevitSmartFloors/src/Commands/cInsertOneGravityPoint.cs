/*
 * Revit command for the insert-one-gravity-point action, delegated to the shared Core engine.
 * Start creates a Core with the UIApplication, the reflected class name as action and an empty
 * parameter, runs it and passes Core's Result back to Revit. IsCommandAvailable always answers
 * true, so the button is enabled whatever is open or selected.
 */
using AlvoNo.Revit.SmartFloors.Core;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Ac.AppApi.Controllers.Interfaces; 
using System.Reflection;

namespace AlvoNo.Revit.SmartFloors.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cInsertOneGravityPoint : IExternalCommand, IExternalCommandAvailability, ISmartRevitAppWithResult
    {
        /// <summary>
        /// The execute function.
        /// </summary>
        /// <param name="commandData">The command data.</param>
        /// <param name="message">The error message.</param>
        /// <param name="elements">The element set.</param>
        /// <returns>The result.</returns>
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Autodesk.Revit.UI.Result Start(UIApplication UiApp)
        {
            // "cInsertOneGravityPoint" becomes the action string through reflection, so the class
            // name and the action Core expects must match.
            Core.Core core = new Core.Core()
            {
                uiApp = UiApp,
                action = System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name,
                actionParam = string.Empty
            };
            core.Start();
            return core.Result;
        }

        /// <summary>
        /// Ignores both arguments and reports the command as available in every context.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
