/*
 * Revit command that shows the product's About dialog without changing the model. Execute passes
 * only the UIApplication on to Start. Start picks the UI language and sets up the app domain with
 * the product and sub-product resource strings and a help address. It then resets the culture and
 * loads the localized about label. Finally it hands that label, the installed and current package,
 * the component id and the licence-button flag to Manager.ShowAboutInfo.
 */
using Ac.AppApi.Controllers; 
using Ac.AppApi.Controllers.Interfaces;
using Ac.Mui;
using Ac.Products.Licence;
using AlvoNo.Revit.Extentions;
using AlvoNo.ElementExtentions;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using static Ac.Products.Application.CurrentPackage;
using AlvoNo.Revit.Extentions.Licencing;
using static Ac.Mui.Utils.Culture;

namespace AlvoNo.Revit.SmartFloors.Commands
{
    /// <summary>
    /// The About command code.
    /// </summary>
    [Transaction(TransactionMode.ReadOnly), Journaling(JournalingMode.NoCommandData)]
    public class About : IExternalCommand, ISmartRevitAppWithResult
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
            // InitAppDomain receives Localization.Language as its first argument, so the language
            // has to be assigned before that call.
            Localization.Language = ConfigAppDomain.GetDesiredLanguage("en"); 
            ConfigAppDomain.InitAppDomain(Localization.Language, Properties.Resources.ApplicationData_ProductF18, Properties.Resources.ApplicationData_SubProductF18, EHelpWeb.GetHelpURL());
            ResetCurrentCultureToOriginal();
            string label = Localization.GetString("labelAboutText"); 
            Manager.ShowAboutInfo(InstalledPackage, Package, CurrentComponentId.Id,
                label, LicencingManager.ShowLicButton);
            // Succeeded is returned unconditionally, so nothing about what happened in the dialog
            // reaches Revit.
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
