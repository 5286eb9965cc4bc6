using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class ElementExtensions
    {
        public static ParameterSet ParametersSet(this Element element)
        {
            return element.Parameters;
        }

        public static void SetParameterValue(this Element element, BuiltInParameter builtInParameter, double value)
        {
            element.get_Parameter(builtInParameter)?.SetParameterValue(value);
        }

        /// <summary>
        /// Sets a number, or an integer rounded from it, as the parameter stores it; a read-only parameter stays.
        /// </summary>
        public static void SetParameterValue(this Parameter parameter, double value)
        {
            if (parameter == null || parameter.IsReadOnly)
            {
                return;
            }
            if (parameter.StorageType == StorageType.Integer)
            {
                parameter.Set((int)System.Math.Round(value));
            }
            else
            {
                parameter.Set(value);
            }
        }

        public static double GetParameterValueAsDouble(this Element element, BuiltInParameter builtInParameter)
        {
            return element.get_Parameter(builtInParameter)?.AsDouble() ?? 0;
        }

        /// <summary>
        /// The level the element stands on.
        /// </summary>
        public static Element GetLevelByElementInfoCS(this Element element)
        {
            return element.Document.GetElement(element.LevelId);
        }

        /// <summary>
        /// The first parameter found of the names separated by ';' (the same parameter in other languages).
        /// </summary>
        public static Parameter GetMultiLanguageParameter(this Element element, string names)
        {
            return names.Split(';').Select(element.LookupParameter).FirstOrDefault(p => p != null);
        }

        /// <summary>
        /// Moves the element there and back, so Revit recomputes what depends on it.
        /// </summary>
        public static void MoveElementToRefresh(this Element element)
        {
            ElementTransformUtils.MoveElement(element.Document, element.Id, XYZ.BasisZ);
            ElementTransformUtils.MoveElement(element.Document, element.Id, XYZ.BasisZ.Negate());
        }

        public static FamilySymbol GetSymbol(this Family family, string symbolName)
        {
            return family.GetFamilySymbolIds().Select(id => family.Document.GetElement(id) as FamilySymbol)
                .FirstOrDefault(s => s != null && s.Name == symbolName);
        }
    }
}
