using Autodesk.Revit.DB;

namespace AlvoNo.ElementExtentions
{
    public static class ElementParameterExtensions
    {
        public static Parameter GetParameter(this Element element, BuiltInParameter builtInParameter)
        {
            return element?.get_Parameter(builtInParameter);
        }
    }
}
