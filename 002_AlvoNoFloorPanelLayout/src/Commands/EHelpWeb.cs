/*
 * Opens a help page through HttpLinkLauncher. The address comes from a configured help entry
 * first, then from the component's EHelpUrl parameter, then from a built-in default.
 */
using Ac.AppApi.Controllers.Interfaces;
using Ac.Products;
using AlvoNo.FloorPanelLayout.Core;
using AlvoNo.Utilities.WebUtils;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;

namespace AlvoNo.FloorPanelLayout.Commands
{
    /// <summary>
    /// ReadOnly transaction mode lets this command read the document but not change it.
    /// </summary>
    [Transaction(TransactionMode.ReadOnly), Journaling(JournalingMode.UsingCommandData)]
    public class EHelpWeb : IExternalCommand, ISmartRevitAppWithResult
    {
        
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            return Start(commandData.Application);
        }
       
        public Result Start(UIApplication UiApp)
        {
            // Returns Succeeded once OpenLink returns; the outcome of the launch is not inspected.
            HttpLinkLauncher.OpenLink(GetHelpURL());
            return Result.Succeeded;
        }
      
        public static string GetHelpURL()
        {
            // The configured address is used only when it is not null, empty or whitespace. The
            // lookup is then repeated to return the value.
            if (!string.IsNullOrWhiteSpace(Utilities.AppDomainUtils.ConfigAppDomain.GetHelpAdress(CurrentComponent.Component)))
            {
                return Utilities.AppDomainUtils.ConfigAppDomain.GetHelpAdress(CurrentComponent.Component);
            }
            // Second source: the EHelpUrl parameter, used when it is not null and cast to string.
            if (CurrentComponent.Component.Parameters.GetValue("EHelpUrl") != null)
            {
                return (string)CurrentComponent.Component.Parameters.GetValue("EHelpUrl");
            }
            // Used when neither earlier source yields a value.
            return "http://www.vendor.example/products/bim-solutions/roof-panel-layout/e-help";
        }
    }
}
