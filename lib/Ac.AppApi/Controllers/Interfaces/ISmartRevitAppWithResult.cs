using Autodesk.Revit.UI;

namespace Ac.AppApi.Controllers.Interfaces
{
    /// <summary>
    /// A command that a menu of the host (ribbon or dockable menu) can start with the running
    /// application.
    /// </summary>
    public interface ISmartRevitAppWithResult
    {
        Result Start(UIApplication UiApp);
    }
}
