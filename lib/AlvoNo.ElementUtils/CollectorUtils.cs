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
        /// The elements of the class that are of type T; with placedOnly only those with a location.
        /// </summary>
        public static List<Element> GetElementsFromDocument<T>(Document doc, Type type, bool placedOnly = false) where T : Element
        {
            return new FilteredElementCollector(doc).OfClass(type).OfType<T>().Where(e => !placedOnly || e.Location != null).Cast<Element>().ToList();
        }

        public static Element GetElement(Document doc, ElementId id)
        {
            return doc.GetElement(id);
        }
    }
}
