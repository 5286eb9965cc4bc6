// Stand-in for Revit's Autodesk.Revit.DB.LabelUtils: the user-visible names of built-in parameters.
namespace Autodesk.Revit.DB
{
    public static class LabelUtils
    {
        public static string GetLabelFor(BuiltInParameter parameter) => parameter.ToString();

        public static string GetLabelForGroup(ForgeTypeId groupTypeId) => groupTypeId.TypeId;

        public static string GetLabelForSpec(ForgeTypeId specTypeId) => specTypeId.TypeId;
    }
}
