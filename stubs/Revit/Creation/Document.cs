// Stand-in for Revit's Autodesk.Revit.Creation.Document: the factory of a document's new elements
// (Document.Create).
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public class Document
    {
        private readonly Autodesk.Revit.DB.Document _document;

        internal Document(Autodesk.Revit.DB.Document document) { _document = document; }

        public Dimension NewDimension(View view, Line line, ReferenceArray references, DimensionType dimensionType)
        {
            var dimension = new Dimension(_document, view, line, references);
            if (dimensionType != null)
                dimension.DimensionType = dimensionType;
            return dimension;
        }
    }
}
