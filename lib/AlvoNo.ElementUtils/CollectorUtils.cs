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
        /// The element of the given id, or null when the document has none.
        /// </summary>
        public static Element GetElement(Document doc, long id)
        {
            return doc.GetElement(new ElementId(id));
        }

        public static Element GetElement(Document doc, ElementId id)
        {
            return doc.GetElement(id);
        }

        /// <summary>
        /// The instances (not types) of the category in the document.
        /// </summary>
        public static List<Element> GetElementsOfCategory(Document doc, Category category)
        {
            return new FilteredElementCollector(doc).OfCategory(category.BuiltInCategory).WhereElementIsNotElementType().ToElements().ToList();
        }
    }
}
