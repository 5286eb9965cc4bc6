using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// Reading and writing element parameters by name or built-in parameter.
    /// </summary>
    public static class ParameterUtilsAc
    {
        public static Parameter GetParameter(this Element element, BuiltInParameter parameter)
        {
            return element?.get_Parameter(parameter);
        }

        public static Parameter GetParameter(this Element element, string name)
        {
            return element?.LookupParameter(name);
        }

        /// <summary>
        /// The value as stored (double, int, string or ElementId), or null when the element lacks it.
        /// </summary>
        public static object GetParameterValue(this Element element, BuiltInParameter parameter)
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

        /// <summary>
        /// Sets a number into the parameter as its storage takes it (a text parameter gets the
        /// number's text); a read-only parameter is left alone.
        /// </summary>
        public static bool SetParameterValue(Parameter parameter, double value)
        {
            if (parameter == null || parameter.IsReadOnly)
            {
                return false;
            }
            switch (parameter.StorageType)
            {
                case StorageType.Double:
                    return parameter.Set(value);
                case StorageType.Integer:
                    return parameter.Set((int)System.Math.Round(value));
                case StorageType.String:
                    return parameter.Set(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                default:
                    return false;
            }
        }
    }
}
