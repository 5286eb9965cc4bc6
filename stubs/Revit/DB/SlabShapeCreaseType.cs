// Stand-in for Revit's Autodesk.Revit.DB.SlabShapeCreaseType: a slab's own boundary or a drawn split line.
namespace Autodesk.Revit.DB
{
    public enum SlabShapeCreaseType
    {
        Boundary = 0,
        ShapeCrease = 1
    }
}
