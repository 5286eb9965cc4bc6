using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class DocumentUtils
    {
        /// <summary>
        /// Deletes the element from the document; returns the ids deleted with it.
        /// </summary>
        public static ICollection<ElementId> DeleteElement(this Document document, ElementId id)
        {
            return document.Delete(id);
        }

        public static ICollection<ElementId> DeleteElement(this Document document, Element element)
        {
            return document.Delete(element.Id);
        }

        public static ICollection<ElementId> DeleteElement(this Document document, ElementSet elements)
        {
            var ids = new List<ElementId>();
            foreach (Element element in elements)
            {
                ids.Add(element.Id);
            }
            return document.Delete(ids);
        }
    }
}
