/*
 * Revit command that runs the action for splitting into panels. Revit's Execute calls Start
 * directly, and the static Execute builds its own instance first. Start gives Core.Core the UI
 * application, this class's action key, a localized transaction name and an empty parameter. It
 * runs Core and returns its Result to the caller.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using AlvoNo.FloorPanelLayout.Core;
using Ac.AppApi.Controllers.Interfaces;

namespace AlvoNo.FloorPanelLayout.Commands
{
    /// <summary>
    /// Класс, обеспечивающий разбиение на панели.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cSplitPanelToPanels : IExternalCommand, ISmartRevitAppWithResult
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
            // Message and elements are not used; only the returned Result reaches Revit.
            return Start(commandData.Application);
        }

        /// <summary>
        /// Запустить команду
        /// </summary>
        /// <param name="UiApp">Приложение.</param>
        public static Result Execute(UIApplication UiApp) {
            // No state carries over between calls, since each one builds a new instance.
            var c = new cSplitPanelToPanels();
            return c.Start(UiApp);
        }





        public Result Start(UIApplication UiApp) {

            // Revit opens no transaction for a Manual command. The TransactionName handed to Core
            // here is localized from the same key as the action.
            var _CPC = new Core.Core {
                uiApp = UiApp,
                action = "cSplitPanelToPanels",
                TransactionName = Ac.Mui.Localization.GetString("cSplitPanelToPanels"),
                actionParam = ""
            };
            _CPC.Start();
            return _CPC.Result;

        }

        /// <summary>
        /// The external command is available always.
        /// </summary>
        public bool IsCommandAvailable(UIApplication applicationData,
            CategorySet selectedCategories)
        {
            // Always enabled; the arguments are ignored.
            return true;
        }
    }
}
