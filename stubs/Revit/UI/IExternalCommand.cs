// Stand-in for Revit's Autodesk.Revit.UI.IExternalCommand: what a ribbon button runs.
namespace Autodesk.Revit.UI
{
    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements);
    }
}
