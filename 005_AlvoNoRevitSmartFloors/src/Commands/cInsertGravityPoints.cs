/*
 * Revit command for the insert-gravity-points action, run through the shared Core engine. Execute
 * and the ISmartRevitAppWithResult entry Start share one path. Start builds a Core with the
 * application, the class name as action and an empty parameter, runs it and returns Core's Result.
 * The availability check lets Revit enable the command in every context.
 */
using AlvoNo.Revit.SmartFloors.Core;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Reflection;
using Ac.AppApi.Controllers.Interfaces; 

namespace AlvoNo.Revit.SmartFloors.Commands
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cInsertGravityPoints : IExternalCommand, IExternalCommandAvailability, ISmartRevitAppWithResult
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
            // The action is the reflected class name "cInsertGravityPoints"; renaming the class
            // changes what Core is asked to do.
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
        /// Returns true regardless of the application state or the selected categories, so Revit
        /// never greys out this command.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
