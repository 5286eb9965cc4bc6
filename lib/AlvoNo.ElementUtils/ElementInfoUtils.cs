using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// Facts about elements: their types.
    /// </summary>
    public static class ElementInfoUtils
    {
        /// <summary>
        /// The element's type element, looked up in the given document (else, or without one, the element's own).
        /// </summary>
        public static Element GetObjectTypeAsElement(this Element element, Document document = null)
        {
            return element == null ? null : (document ?? element.Document).GetElement(element.GetTypeId());
        }

        /// <summary>
        /// "Family: Type" of the element's type; empty for an element without a family type. The
        /// flag puts the category in front.
        /// </summary>
        public static string GetFamilyAndTypeName(Element element, bool withCategory)
        {
            var type = GetObjectTypeAsElement(element, null) as ElementType;
            if (type == null)
            {
                return string.Empty;
            }
            string familyName = (type as FamilySymbol)?.FamilyName;
            string name = string.IsNullOrEmpty(familyName) ? type.Name : familyName + ": " + type.Name;
            return withCategory && element.Category != null ? element.Category.Name + ": " + name : name;
        }
    }
}
