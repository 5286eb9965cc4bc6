using AlvoNo.Revit.SmartFloors;
using AlvoNo.Revit.SmartFloors.Core;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Reflection;
using IExternalCommand = Autodesk.Revit.UI.IExternalCommand;
using Ac.AppApi.Controllers.Interfaces; 

namespace AlvoNo.Revit.SmartFloors.Commands
{
    /// <summary>
    /// The ModifyPlacedFloors command code.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CommandModifyPlacedFloors : IExternalCommand, ISmartRevitAppWithResult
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

        /// <summary>
        /// The action name is the reflected class name, so renaming this class changes which action
        /// Core runs.
        /// </summary>
        public Autodesk.Revit.UI.Result Start(UIApplication UiApp)
        {
            Core.Core core = new Core.Core()
            {
                uiApp = UiApp,
                action = System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name,
                actionParam = string.Empty
            };
            core.Start();
            return core.Result; 
        }
    }
}
