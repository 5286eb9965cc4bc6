// Stand-in for Revit's Autodesk.Revit.DB.SetComparisonResult: how two geometries meet.
namespace Autodesk.Revit.DB
{
    public enum SetComparisonResult
    {
        Disjoint = 8,
        Overlap = 16,
        Equal = 128
    }
}
