// Stand-in for Revit's Autodesk.Revit.DB.Edge: an edge of a solid (the add-ins only count them).
namespace Autodesk.Revit.DB
{
    public class Edge : GeometryObject
    {
        internal Edge() { }
    }
}
