// Stand-in for Revit's Autodesk.Revit.DB.SpatialElementBoundaryOptions: how boundaries are taken.
namespace Autodesk.Revit.DB
{
    public class SpatialElementBoundaryOptions
    {
    }
}
