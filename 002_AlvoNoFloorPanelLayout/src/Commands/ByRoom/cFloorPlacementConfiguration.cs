/*
 * Revit entry point for the floor placement configuration action. Both Execute overloads lead to
 * Start. Start hands the UI application to a Core.Core instance with a fixed action key and a
 * localized transaction name, runs it, and returns the Result that Core reports.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using AlvoNo.FloorPanelLayout.Core;
using Ac.AppApi.Controllers.Interfaces;

namespace AlvoNo.FloorPanelLayout.Commands.ByRoom
{
    /// <summary>
    /// Класс, обеспечивающий настройку размещения плит.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cFloorPlacementConfiguration : IExternalCommand, IExternalCommandAvailability, ISmartRevitAppWithResult
    {
        /// <summary>
        /// Метод запуска модуля.
        /// </summary>
        /// <param name="commandData">Данные.</param>
        /// <param name="message">Сообщения.</param>
        /// <param name="elements">Элементы.</param>
        /// <returns>Результат выполнения.</returns>
        public Result Execute(ExternalCommandData commandData,
                              ref string message,
                              Autodesk.Revit.DB.ElementSet elements)
        {
            // The message and element set are neither read nor filled. Work goes through the
            // static overload, so a fresh instance runs Start.
            return Execute(commandData.Application);
        }

        /// <summary>
        /// Запустить команду
        /// </summary>
        /// <param name="UiApp">Приложение.</param>
        public static Result Execute(UIApplication UiApp) {
            var c = new cFloorPlacementConfiguration();
            return c.Start(UiApp);
        }

        /// <summary>
        /// The external command is available always.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData,
            CategorySet selectedCategories)
        {
            // Ignores both the application state and the selected categories, so the command is
            // enabled in every context.
            return true;
        }




        public Result Start(UIApplication UiApp) {

            // The action literal and the localization key are the same hand-written string, not
            // nameof. Renaming the class leaves both unchanged, and they must stay in step with
            // each other.
            var _CPC = new Core.Core {
                uiApp = UiApp,
                action = "cFloorPlacementConfiguration",
                TransactionName = Ac.Mui.Localization.GetString("cFloorPlacementConfiguration"),
                actionParam = ""
            };
            _CPC.Start();
            return _CPC.Result;

        }
    }
}
