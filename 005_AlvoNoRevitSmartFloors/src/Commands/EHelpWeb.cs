using Ac.AppApi.Controllers.Interfaces;
using AlvoNo.Utilities.WebUtils;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.SmartFloors.Commands
{
    [Transaction(TransactionMode.ReadOnly), Journaling(JournalingMode.UsingCommandData)]
    public class EHelpWeb : IExternalCommand, ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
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
            // The configured help address wins over the component's "EHelpUrl" parameter.
            if (!string.IsNullOrWhiteSpace(Utilities.AppDomainUtils.ConfigAppDomain.GetHelpAdress(CurrentComponent.Component)))
            {
                return Utilities.AppDomainUtils.ConfigAppDomain.GetHelpAdress(CurrentComponent.Component);
            }
            return CurrentComponent.Component.Parameters.GetValue("EHelpUrl") ?? string.Empty;
        }
    }
}
