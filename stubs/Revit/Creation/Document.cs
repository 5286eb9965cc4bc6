// Stand-in for Revit's Autodesk.Revit.Creation.Document: the document's factory of elements.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public class Document
    {
        public Document(Autodesk.Revit.DB.Document document) { DbDocument = document; }

        internal Autodesk.Revit.DB.Document DbDocument { get; }

        /// <summary>
        /// Places the type at the point, facing the reference direction, hosted by the element;
        /// the instance gets the parameters its family gives every instance.
        /// </summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, XYZ referenceDirection, Element host, StructuralType structuralType)
        {
            var instance = new FamilyInstance(DbDocument, symbol)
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
        public Opening NewOpening(Element host, CurveArray profile, bool bPerpendicularFace) => new Opening(DbDocument, host, profile);
    }
}
