using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class ElementInfoUtils
    {
        /// <summary>
        /// The element's type, looked up in the given document or else in the element's own.
        /// </summary>
        public static Element GetObjectTypeAsElement(Element element, Document document)
        {
            Document doc = document ?? element.Document;
            return doc.GetElement(element.GetTypeId());
        }
    }
}
