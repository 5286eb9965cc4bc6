/*
 * Revit entry point for the add-in. On startup it restores the original culture and returns Failed
 * if the package and software check does not pass; otherwise it sets the UI language and builds
 * the ribbon. Shutdown does nothing.
 */
using AlvoNo.CommonControls.CheckSoftware;
using AlvoNo.FloorPanelLayout.Menu;
using AlvoNo.FloorPanelLayout.Properties;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;

namespace AlvoNo.FloorPanelLayout.Applications
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class StartUp : IExternalApplication
    {
        public Result OnStartup(UIControlledApplication application)
        {
            Ac.Mui.Utils.Culture.ResetCurrentCultureToOriginal();
            
            if (!CheckCurrentPackageAndSoftware.Check())
            {
                return Result.Failed;
            }

            Ac.Mui.Localization.Language = ConfigAppDomain.GetDesiredLanguage();
            // Must be set before Create, because CreateRibbon only queries for updates while this
            // flag is true.
            CreateMenu.InitializedFromRevitStartUp = true;
            CreateMenu.Create(application);

            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }
    }
}
