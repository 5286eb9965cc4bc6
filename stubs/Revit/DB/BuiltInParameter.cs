// Stand-in for Revit's Autodesk.Revit.DB.BuiltInParameter: the built-in parameters the add-ins name.
namespace Autodesk.Revit.DB
{
    public enum BuiltInParameter
    {
        INVALID = -1,
        WALL_STRUCTURAL_SIGNIFICANT = -1001575,
        FAMILY_STRUCTURAL_MATERIAL_TYPE = -1012001,
        FLOOR_HEIGHTABOVELEVEL_PARAM = -1001529,
        FLOOR_PARAM_SPAN_DIRECTION = -1001533,
    }
}
