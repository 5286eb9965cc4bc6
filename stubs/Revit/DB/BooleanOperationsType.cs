// Stand-in for Revit's Autodesk.Revit.DB.BooleanOperationsType: which boolean of two solids to compute.
namespace Autodesk.Revit.DB
{
    public enum BooleanOperationsType
    {
        Intersect = 2,
    }
}
