// Stand-in for Revit's Autodesk.Revit.DB.SpatialElementType.
namespace Autodesk.Revit.DB
{
    public enum SpatialElementType
    {
        Room = 0,
    }
}
