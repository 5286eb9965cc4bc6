/*
 * Runs the "cDeleteLayoutFromRegion" action as a Revit command. Start builds a Core with the
 * application, the action key and a transaction name localized from that key, calls Core.Start and
 * returns Core.Result, and both Execute methods defer to it.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Ac.AppApi.Controllers.Interfaces;
using Ac.Mui;

namespace AlvoNo.FloorPanelLayout.Commands
{
    /// <summary>
    /// Revit opens no transaction under manual mode, leaving Core to open any it needs.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class cDeleteLayoutFromRegion : IExternalCommand, ISmartRevitAppWithResult
    {
        #region IExternalCommand item

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        /// <summary>
        /// Lets a caller with only a UIApplication run the command on a fresh instance.
        /// </summary>
        public static Result Execute(UIApplication UiApp)
        {
            var obj = new cDeleteLayoutFromRegion();
            return obj.Start(UiApp);
        }

        public Result Start(UIApplication UiApp)
        {
            // actionParam is the empty string; the same key names both the action and its
            // resource.
            var core = new AlvoNo.FloorPanelLayout.Core.Core
            {
                uiApp = UiApp, action = "cDeleteLayoutFromRegion", 
                TransactionName = Localization.GetString("cDeleteLayoutFromRegion"),
                actionParam = ""
            };
            core.Start();
            return core.Result;
        }

        #endregion

        /// <summary>Method IsCommandAvailable</summary>
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}
