using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// A document of the session (the host or a linked one) and, for a link, the instance placing it.
    /// </summary>
    public class DocumentInfo
    {
        public DocumentInfo(Document doc, Instance linkDocInst)
        {
            Doc = doc;
            LinkDocInst = linkDocInst;
        }

        public Document Doc { get; }
        public Instance LinkDocInst { get; }
        public string DocTitle => Doc?.Title;

        /// <summary>
        /// The host document, then every linked document with its link instance.
        /// </summary>
        public static List<DocumentInfo> GetAllDocumentsInformation(Document document, bool onlyLinked = false)
        {
            List<DocumentInfo> result = new List<DocumentInfo>();
            if (!onlyLinked)
            {
                result.Add(new DocumentInfo(document, null));
            }
            List<Element> instances = DocumentUtils.GetLinkedDocumentsInstances(document);
            result.AddRange(GetLinkedDocumentsInformation(document, DocumentUtils.GetLinkedDocumentsFromLinkElements(instances, document)));
            return result;
        }

        /// <summary>
        /// One entry for each link instance of the host whose linked document is in the list.
        /// </summary>
        public static List<DocumentInfo> GetLinkedDocumentsInformation(Document document, List<Document> linkedDocuments)
        {
            List<DocumentInfo> result = new List<DocumentInfo>();
            foreach (RevitLinkInstance instance in DocumentUtils.GetLinkedDocumentsInstances(document).OfType<RevitLinkInstance>())
            {
                if (linkedDocuments.Contains(instance.GetLinkDocument()))
                {
                    result.Add(new DocumentInfo(instance.GetLinkDocument(), instance));
                }
            }
            return result;
        }

        /// <summary>
        /// The link entries of the element's own document; none for an element of the host.
        /// </summary>
        public static List<DocumentInfo> GetLinkedDocumentEPP(List<DocumentInfo> documents, Element element)
        {
            return documents.Where(d => d.LinkDocInst != null && d.Doc == element.Document).ToList();
        }
    }
}
