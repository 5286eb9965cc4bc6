// Stand-in for Revit's Autodesk.Revit.DB.SlabShapeCreaseType: a drawn split line.
namespace Autodesk.Revit.DB
{
    public enum SlabShapeCreaseType
    {
        ShapeCrease = 1
    }
}
