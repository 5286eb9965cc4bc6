using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// The host document and its linked documents; deleting elements.
    /// </summary>
    public static class DocumentUtils
    {
        /// <summary>
        /// The host document followed by its linked documents.
        /// </summary>
        public static List<Document> GetAllDocuments(Document document)
        {
            List<Document> result = new List<Document>() { document };
            result.AddRange(GetLinkedDocuments(document));
            return result;
        }

        public static List<Document> GetLinkedDocuments(this Document document)
        {
            return GetLinkedDocumentsFromLinkElements(GetLinkedDocumentsInstances(document), document);
        }

        public static List<Element> GetLinkedDocumentsInstances(Document document)
        {
            return new FilteredElementCollector(document).OfClass(typeof(RevitLinkInstance)).ToElements().ToList();
        }

        /// <summary>
        /// The distinct loaded documents of the link instances.
        /// </summary>
        public static List<Document> GetLinkedDocumentsFromLinkElements(List<Element> linkInstances, Document document)
        {
            return linkInstances.OfType<RevitLinkInstance>().Select(i => i.GetLinkDocument()).Where(d => d != null && d != document).Distinct().ToList();
        }

        /// <summary>
        /// True when the document is another document than the host.
        /// </summary>
        public static bool IsDocumentLinked(this Document document, Document hostDocument)
        {
            return document != hostDocument;
        }

        public static bool IsElementLinked(this Element element, Document hostDocument)
        {
            return element.Document != hostDocument;
        }

        public static void DeleteElement(this Document document, Element element)
        {
            if (element != null)
            {
                document.Delete(element.Id);
            }
        }
    
        /// <summary>
        /// Deletes the element with the unique id, when the document has it.
        /// </summary>
        public static void DeleteElement(this Document doc, string uniqueId)
        {
            doc.DeleteElement(CollectorUtils.GetElement(doc, uniqueId));
        }

        public static void DeleteElement(this Document document, ElementId id)
        {
            document.Delete(id);
        }

        public static void DeleteElement(this Document document, ElementSet elements)
        {
            document.Delete(elements.Cast<Element>().Select(e => e.Id).ToList());
        }

        /// <summary>
        /// Deletes the element from its own document.
        /// </summary>
        public static void DeleteElement(Element element)
        {
            element.Document.Delete(element.Id);
        }
    }
}
