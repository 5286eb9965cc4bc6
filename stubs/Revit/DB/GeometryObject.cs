// Stand-in for Revit's Autodesk.Revit.DB.GeometryObject: base of the stand-in geometry.
namespace Autodesk.Revit.DB
{
    public abstract class GeometryObject
    {
    }
}
