// Stand-in for Revit's Autodesk.Revit.DB.BuiltInParameter: the built-in parameters the add-ins name.
namespace Autodesk.Revit.DB
{
    public enum BuiltInParameter
    {
        INVALID = -1,
        FAMILY_STRUCT_MATERIAL_TYPE = -1114201,
        WALL_ATTR_WIDTH_PARAM = -1002050,
        WALL_USER_HEIGHT_PARAM = -1001300,
        WALL_BASE_OFFSET = -1001108,
        FLOOR_ATTR_DEFAULT_THICKNESS_PARAM = -1001301,
        FLOOR_HEIGHTABOVELEVEL_PARAM = -1001951,
    }
}
