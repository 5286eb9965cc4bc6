using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class ParameterUtilsAc
    {
        /// <summary>
        /// The element's built-in parameter, or null.
        /// </summary>
        public static Parameter GetParameter(this Element element, BuiltInParameter parameter)
        {
            return element?.get_Parameter(parameter);
        }

        /// <summary>
        /// The element's parameter of the given name, or null.
        /// </summary>
        public static Parameter GetParameter(this Element element, string name)
        {
            return element?.LookupParameter(name);
        }
    }
}
