/*
 * Shows the product's About information inside Revit. It picks the language, then initialises the
 * app domain with product data and the help address from commandEHelp.GetHelpURL. It then resets
 * the culture, loads the localized about text and passes it with package, component and
 * licence-button data to Manager.ShowAboutInfo.
 */
using System.Diagnostics.CodeAnalysis;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Ac.Mui;
using Ac.Products.Licence;
using Ac.AppApi.Controllers.Interfaces;

using AlvoNo.Revit.Extentions.Licencing;
using AlvoNo.Revit.RAS.Properties;

using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.Revit.RAS.Commands
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class commandAbout : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData,
          ref string message,
          ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            // The language is set first because InitAppDomain takes it as its first argument.
            Localization.Language = ConfigAppDomain.GetDesiredLanguage("en");

            ConfigAppDomain.InitAppDomain(Localization.Language, Properties.Resources.ApplicationData_ProductF18,
                Properties.Resources.ApplicationData_SubProductF18, commandEHelp.GetHelpURL());

            // Reset the current cutlure.
            Ac.Mui.Utils.Culture.ResetCurrentCultureToOriginal();

            string message = Localization.GetString("labelAboutText");

            Manager.ShowAboutInfo(CurrentPackage.InstalledPackage, CurrentPackage.Package, CurrentComponentId.Id, message,
                LicencingManager.ShowLicButton);

            // Succeeded is returned whenever ShowAboutInfo returns; nothing it does changes the
            // result.
            return Result.Succeeded;
        }
    }
}
