/*
 * Command that starts the "cSplitPanelByFirstToSecond" action through Core.Core. Both Execute
 * overloads lead to Start. Start fills in the application, the action key, a localized transaction
 * name and an empty parameter, then runs the action and returns its Result.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using System.Text;

    /// <summary>
    /// Manual transaction mode means Revit opens no transaction around Execute; any model change
    /// depends on what Core.Core does.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cSplitPanelByFirstToSecond : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        /// <summary>
        /// Lets callers that hold only a UIApplication run the command, creating an instance to
        /// reach Start.
        /// </summary>
        public static Result Execute(UIApplication UiApp)
        {
            cSplitPanelByFirstToSecond action = new cSplitPanelByFirstToSecond();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            // The same string keys the action and the transaction name, and no parameter is
            // passed.
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cSplitPanelByFirstToSecond", TransactionName = Ac.Mui.Localization.GetString("cSplitPanelByFirstToSecond"), actionParam = "" };
            action.Start();
            return action.Result;
        }
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // if you want this command be available all the time just return true;
            return true;
        }
    }
}
