using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class DocumentUtils
    {
        public static void DeleteElement(this Document doc, Element element)
        {
            if (element != null && element.IsValidObject)
            {
                doc.Delete(element.Id);
            }
        }

        /// <summary>
        /// Deletes the element with the unique id, when the document has it.
        /// </summary>
        public static void DeleteElement(this Document doc, string uniqueId)
        {
            doc.DeleteElement(CollectorUtils.GetElement(doc, uniqueId));
        }

        public static void Move(this Document doc, Element element, XYZ translation)
        {
            TransformationUtils.Move(doc, element, translation);
        }
    }
}
