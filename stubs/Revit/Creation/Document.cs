// Stand-in for Revit's Autodesk.Revit.Creation.Document: the factory of a document's new elements
// (Document.Create).
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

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

        /// <summary>
        /// Places the type at the point, facing the reference direction, hosted by the element;
        /// the instance gets the parameters its family gives every instance.
        /// </summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, XYZ referenceDirection, Element host, StructuralType structuralType)
        {
            var instance = new FamilyInstance(_document, symbol)
            {
                Host = host,
                Location = new LocationPoint(location),
                FacingOrientation = referenceDirection,
                Category = symbol.Category,
                LevelId = host?.LevelId ?? ElementId.InvalidElementId,
            };
            if (symbol.Family != null)
            {
                foreach (var definition in symbol.Family.InstanceParameters)
                    instance.AddParameter(definition.Name, definition.StorageType, definition.Value);
            }
            return instance;
        }

        /// <summary>
        /// Cuts an opening along the profile through the floor (or other host).
        /// </summary>
        public Opening NewOpening(Element host, CurveArray profile, bool bPerpendicularFace) => new Opening(_document, host, profile);
    }
}
