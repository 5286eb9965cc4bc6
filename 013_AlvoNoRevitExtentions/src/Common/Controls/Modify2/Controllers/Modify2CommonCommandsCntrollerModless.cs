namespace AlvoNo.Revit.Extentions.Common.Controls.Modify2.Controllers;

/// <summary>
/// The controller of the modeless element browser: the common commands of the browser, run from
/// the modeless window.
/// </summary>
public class Modify2CommonCommandsCntrollerModless : Modify2CommonCommandsCntroller
{
}
