using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class CollectorUtils
    {
        /// <summary>
        /// The elements of the document that are of the given class.
        /// </summary>
        public static List<Element> GetElementsOfCategoryClass(Document doc, Type type)
        {
            return new FilteredElementCollector(doc).OfClass(type).ToElements().ToList();
        }

        /// <summary>
        /// The element with the unique id; null when the document has none.
        /// </summary>
        public static Element GetElement(Document doc, string uniqueId)
        {
            return string.IsNullOrEmpty(uniqueId) ? null : doc.GetElement(uniqueId);
        }
    }
}
