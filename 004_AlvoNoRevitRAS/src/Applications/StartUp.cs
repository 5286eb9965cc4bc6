/*
 * Registers the add-in with Revit. On startup it resets the culture and runs the package and
 * software check, then sets the UI language and builds the ribbon. Shutdown does nothing.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using AlvoNo.CommonControls.CheckSoftware;
using AlvoNo.Utilities.AppDomainUtils;


using RasRibbon = AlvoNo.Revit.RAS.Menu.CreateMenu;

namespace AlvoNo.Revit.RAS.Applications
{
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]

    public class StartUp : IExternalApplication
    {
        public Result OnStartup(UIControlledApplication application)
        {
            Ac.Mui.Utils.Culture.ResetCurrentCultureToOriginal();

            // A failed check returns Failed before the language is set or the ribbon is built, so
            // no ribbon is created.
            if (!CheckCurrentPackageAndSoftware.Check()) return Result.Failed;

            Ac.Mui.Localization.Language = ConfigAppDomain.GetDesiredLanguage();

            RasRibbon.InitializedFromRevitStartUp = true;
            RasRibbon.Create(application);
            return Result.Succeeded;
        }


        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

    }
}
