/*
 * Opens the update download page instead of running Core: Start resolves the address with
 * GetUpdateURL, passes it to HttpLinkLauncher and returns Succeeded.
 */
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Microsoft.Win32;

using Autodesk.Revit;
using AlvoNo.Utilities.WebUtils;
using Ac.Products;
using Ac.AppApi.Controllers.Interfaces;

namespace AlvoNo.Revit.RAS.Commands
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class commandUpdate : IExternalCommand, ISmartRevitAppWithResult
    {
    /// <summary>
    /// Fallback used only when the UpdateUrl component parameter is null.
    /// </summary>
    public static string UpdateUrl = "http://www.vendor-downloads.example/RAS-Manager-download-page-001/";


   
    public Result Execute(
       ExternalCommandData commandData,
       ref string message,
       Autodesk.Revit.DB.ElementSet elements)
    {
      return Start(commandData.Application );
    }

    public Result Start(UIApplication UiApp)
    {

      HttpLinkLauncher.OpenLink(GetUpdateURL());
      return Result.Succeeded;

    }

    /// <summary>
    /// GetValue is queried twice; a non-null parameter value wins, otherwise the static field is
    /// returned.
    /// </summary>
    public static string GetUpdateURL()
    {
        if (CurrentComponent.Component.Parameters.GetValue("UpdateUrl") != null)
        {
            return CurrentComponent.Component.Parameters.GetValue("UpdateUrl");
        }
        else
        {
            return UpdateUrl;
        }

     
    }
   
  }
}
