// Stand-in for Revit's Autodesk.Revit.DB.SlabShapeVertex: a point of a slab's shape.
namespace Autodesk.Revit.DB
{
    public class SlabShapeVertex
    {
        internal SlabShapeVertex(XYZ position) { Position = position; }

        public XYZ Position { get; }
    }
}
