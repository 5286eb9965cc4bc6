/*
 * Shows the product's About information. It picks the UI language from the installed package and
 * initializes the app domain with that language, two product resource strings and the help URL. It
 * then restores the original culture and passes the localized about label, together with package
 * and component data, to Manager.ShowAboutInfo.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Ac.AppApi.Controllers.Interfaces;

using Ac.Products.Licence;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Utilities.AppDomainUtils;

using Ac.Mui.Utils;

namespace AlvoNo.FloorPanelLayout.Commands
{
    /// <summary>
    /// ReadOnly transaction mode means Revit does not let this command change the model.
    /// </summary>
    [Transaction(TransactionMode.ReadOnly)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class About : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            // Set before InitAppDomain, which is passed this same language value.
            Ac.Mui.Localization.Language = ConfigAppDomain.GetDesiredLanguage(CurrentPackage.InstalledPackage.Language);
            
           
            ConfigAppDomain.InitAppDomain(
                Ac.Mui.Localization.Language, Properties.Resources.ApplicationData_ProductF18,
                Properties.Resources.ApplicationData_SubProductF18,
                EHelpWeb.GetHelpURL());
            
            Culture.ResetCurrentCultureToOriginal();

            string labelAboutText = Ac.Mui.Localization.GetString("labelAboutText");
            
            Manager.ShowAboutInfo(CurrentPackage.InstalledPackage,
                CurrentPackage.Package, CurrentComponentId.Id, labelAboutText);
            
            // Succeeded is returned unconditionally, and an exception from the calls above
            // propagates instead.
            return Result.Succeeded;
        }
    }
}
