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

        /// <summary>
        /// The elements of the class that are of type T; with placedOnly only those with a location.
        /// </summary>
        public static List<Element> GetElementsFromDocument<T>(this Document doc, Type type, bool placedOnly = false) where T : Element
        {
            return new FilteredElementCollector(doc).OfClass(type).OfType<T>().Where(e => !placedOnly || e.Location != null).Cast<Element>().ToList();
        }

        public static Element GetElement(Document doc, ElementId id)
        {
            return id == null ? null : doc.GetElement(id);
        }

        /// <summary>
        /// The element with the unique id in the first of the documents that has it.
        /// </summary>
        public static Element GetElement(IEnumerable<Document> docs, string uniqueId)
        {
            return docs.Select(d => GetElement(d, uniqueId)).FirstOrDefault(e => e != null);
        }

        /// <summary>
        /// The elements that depend on the element: those it hosts and the openings cut into it.
        /// </summary>
        public static List<Element> GetAllDependantElements(Element element)
        {
            return new FilteredElementCollector(element.Document)
                .Where(e => (e as FamilyInstance)?.Host?.Id == element.Id || (e as Opening)?.Host?.Id == element.Id)
                .ToList();
        }

        public static List<Element> GetElementTypesOfClass(Document doc, Type type)
        {
            return new FilteredElementCollector(doc).OfClass(type).WhereElementIsElementType().ToElements().ToList();
        }

        /// <summary>
        /// The elements of the category, limited to the class when one is given.
        /// </summary>
        public static IList<Element> GetElementsOfCategory(Document doc, Category category, Type type)
        {
            var elements = new FilteredElementCollector(doc).OfCategory(category.BuiltInCategory).ToElements();
            return type == null ? elements : elements.Where(type.IsInstanceOfType).ToList();
        }

        public static Family GetFamilyByName(Document doc, string name)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>().FirstOrDefault(f => f.Name == name);
        }

        /// <summary>
        /// The element of the given id, or null when the document has none.
        /// </summary>
        public static Element GetElement(Document doc, long id)
        {
            return doc.GetElement(new ElementId(id));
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
