// Stand-in for Revit's Autodesk.Revit.DB.BuiltInParameter: the built-in parameters the add-ins name.
namespace Autodesk.Revit.DB
{
    public enum BuiltInParameter
    {
        INVALID = -1,
        WALL_STRUCTURAL_SIGNIFICANT = -1001575,
    }
}
