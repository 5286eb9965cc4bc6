// Stand-in for Revit's Autodesk.Revit.DB.Edge: an edge of a solid, along a curve.
namespace Autodesk.Revit.DB
{
    public class Edge : GeometryObject
    {
        internal Edge() { }
    }
}
