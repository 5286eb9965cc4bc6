using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class ParameterUtilsAc
    {
        public static Parameter GetParameter(Element element, BuiltInParameter builtInParameter)
        {
            return element?.get_Parameter(builtInParameter);
        }
    }
}
