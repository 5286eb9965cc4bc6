/*
 * Passes the "cSplitFaceBySegments" action to Core.Core. Revit calls Execute, other code can call
 * the static Execute, and both reach Start. Start sets up a new Core.Core for this action with a
 * localized transaction name and an empty parameter, runs it and returns its Result.
 */
namespace AlvoNo.FloorPanelLayout.Commands
{
    using Ac.AppApi.Controllers.Interfaces;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using System.Text;

    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class cSplitFaceBySegments : IExternalCommand, ISmartRevitAppWithResult
    {
        /// <summary>
        /// Only the UIApplication is passed on; message and elements stay unused.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }
        public static Result Execute(UIApplication UiApp)
        {
            cSplitFaceBySegments action = new cSplitFaceBySegments();
            return action.Start(UiApp);
        }
        public Result Start(UIApplication UiApp)
        {
            // The class name is the key for both the action and the transaction name.
            Core.Core action = new Core.Core() { uiApp = UiApp, action = "cSplitFaceBySegments", TransactionName = Ac.Mui.Localization.GetString("cSplitFaceBySegments"), actionParam = "" };
            action.Start();
            // Returned as given, after Start has run.
            return action.Result;
        }
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // if you want this command be available all the time just return true;
            return true;
        }
    }
}
