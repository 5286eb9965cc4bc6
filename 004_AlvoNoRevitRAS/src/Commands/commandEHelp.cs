/*
 * Opens the product's help page from Revit: Start sends the address from GetHelpURL to
 * HttpLinkLauncher.OpenLink and reports success. GetHelpURL is static and is also used by
 * commandAbout.
 */
using System;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Ac.AppApi.Controllers.Interfaces;
using AlvoNo.Utilities.WebUtils;
using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.Revit.RAS.Commands
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class commandEHelp : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData,
          ref string message,
          ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            HttpLinkLauncher.OpenLink(GetHelpURL());

            return Result.Succeeded;
        }

        public static string GetHelpURL()
        {
            // Sources are tried in order: a non-blank ConfigAppDomain address, then the
            // component's EHelpUrl parameter, then the fixed default below.
            if (!String.IsNullOrWhiteSpace(ConfigAppDomain.GetHelpAdress(CurrentComponent.Component)))
            {
                return ConfigAppDomain.GetHelpAdress(CurrentComponent.Component);
            }
            else if (CurrentComponent.Component.Parameters.GetValue("EHelpUrl") != null)
            {
                // Only null is rejected for EHelpUrl, so an empty value is returned as is.
                return CurrentComponent.Component.Parameters.GetValue("EHelpUrl");
            }
            else
            {
                return "http://www.vendor.example/products/ras-manager/e-help";
            }
        }
    }
}
