using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// Facts about elements: their types.
    /// </summary>
    public static class ElementInfoUtils
    {
        /// <summary>
        /// The element's type element, looked up in the given document (else the element's own).
        /// </summary>
        public static Element GetObjectTypeAsElement(Element element, Document document)
        {
            return element == null ? null : (document ?? element.Document).GetElement(element.GetTypeId());
        }
    }
}
