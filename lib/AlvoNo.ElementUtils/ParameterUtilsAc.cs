using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// Reading and writing element parameters by name or built-in parameter.
    /// </summary>
    public static class ParameterUtilsAc
    {
        public static Parameter GetParameter(Element element, BuiltInParameter parameter)
        {
            return element?.get_Parameter(parameter);
        }

        public static Parameter GetParameter(Element element, string name)
        {
            return element?.LookupParameter(name);
        }

        /// <summary>
        /// The value as stored (double, int, string or ElementId), or null when the element lacks it.
        /// </summary>
        public static object GetParameterValue(Element element, BuiltInParameter parameter)
        {
            Parameter p = GetParameter(element, parameter);
            if (p == null)
            {
                return null;
            }
            switch (p.StorageType)
            {
                case StorageType.Double: return p.AsDouble();
                case StorageType.Integer: return p.AsInteger();
                case StorageType.ElementId: return p.AsElementId();
                default: return p.AsString();
            }
        }

        public static bool SetParameterValue(Element element, BuiltInParameter parameter, ElementId value)
        {
            Parameter p = GetParameter(element, parameter);
            return p != null && !p.IsReadOnly && p.Set(value);
        }

        public static IList<Parameter> ParametersSet(Element element)
        {
            return element.GetOrderedParameters();
        }
    }
}
