// Stand-in for Revit's Autodesk.Revit.UI.IExternalApplication: an add-in's start and end.
namespace Autodesk.Revit.UI
{
    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }
}
