// Stand-in for Revit's Autodesk.Revit.DB.SpatialElementBoundaryLocation.
namespace Autodesk.Revit.DB
{
    public enum SpatialElementBoundaryLocation
    {
        Finish = 0,
    }
}
