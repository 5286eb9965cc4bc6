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
    }
}
