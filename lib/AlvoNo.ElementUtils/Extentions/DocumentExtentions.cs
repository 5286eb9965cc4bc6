using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class DocumentExtentions
    {
        /// <summary>
        /// The document's floor plan views (not templates).
        /// </summary>
        public static List<ViewPlan> GetFloorPlanViewsFromDocument(this Document document)
        {
            return new FilteredElementCollector(document).OfClass(typeof(ViewPlan)).Cast<ViewPlan>()
                .Where(v => v.ViewType == ViewType.FloorPlan && !v.IsTemplate).ToList();
        }

        /// <summary>
        /// The document's levels, lowest first.
        /// </summary>
        public static List<Level> GetLevelsFromDocument(this Document document)
        {
            return new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
        }

        public static bool IsDocumentLinked(this Document document, Document hostDocument)
        {
            return document != hostDocument;
        }

        /// <summary>
        /// The documents of the host's link instances.
        /// </summary>
        public static List<Document> GetLinkedDocuments(this Document document)
        {
            return new FilteredElementCollector(document).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>()
                .Select(i => i.GetLinkDocument()).Where(d => d != null).Distinct().ToList();
        }

        /// <summary>
        /// The document's elements of the class that are of type T; with placedOnly only those with
        /// a location.
        /// </summary>
        public static List<Element> GetElementsFromDocument<T>(this Document document, System.Type type, bool placedOnly) where T : Element
        {
            return CollectorUtils.GetElementsFromDocument<T>(document, type, placedOnly);
        }
    }
}
