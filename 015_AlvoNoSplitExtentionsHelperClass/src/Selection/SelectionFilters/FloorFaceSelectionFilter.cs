using System.Collections.Generic;
using AlvoNo.ElementUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace AlvoNo.SplitExtentions.Selection.SelectionFilters
{
    /// <summary>
    /// Allows floors (of the documents) and points on their faces.
    /// </summary>
    public class FloorFaceSelectionFilter : ISelectionFilter
    {
        private readonly List<Document> _documents;
        private readonly LayerType _layer;

        public FloorFaceSelectionFilter(List<Document> documents, LayerType layer)
        {
            _documents = documents;
            _layer = layer;
        }

        public bool AllowElement(Element element)
        {
            return element is Floor && (_documents == null || _documents.Contains(element.Document));
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
}
