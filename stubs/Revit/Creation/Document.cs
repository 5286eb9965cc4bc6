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

        public ModelCurve NewModelCurve(Curve curve, SketchPlane sketchPlane) => new ModelCurve(_document, curve, sketchPlane);

        public Opening NewOpening(Element host, CurveArray profile, bool perpendicularFace) => new Opening(_document, host, profile);

        /// <summary>A point-based family instance hosted by the element, its X axis along the reference direction.</summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, XYZ referenceDirection, Element host, Autodesk.Revit.DB.Structure.StructuralType structuralType)
        {
            var instance = new FamilyInstance(_document, symbol, null, symbol?.Category?.BuiltInCategory ?? BuiltInCategory.OST_GenericModel)
            {
                Host = host,
                HandOrientation = referenceDirection
            };
            instance.Location = new LocationPoint(location);
            return instance;
        }
    }
}
