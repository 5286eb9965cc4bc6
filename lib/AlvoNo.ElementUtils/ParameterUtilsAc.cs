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

        /// <summary>
        /// Sets a number into the parameter as its storage takes it (a text parameter gets the
        /// number's text); a read-only parameter is left alone.
        /// </summary>
        public static bool SetParameterValue(this Parameter parameter, double value)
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
