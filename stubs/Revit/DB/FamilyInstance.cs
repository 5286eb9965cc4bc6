// Stand-in for Revit's Autodesk.Revit.DB.FamilyInstance: a placed family type (symbol), optionally
// hosted by another element, at a location.
namespace Autodesk.Revit.DB
{
    public class FamilyInstance : Element
    {
        public FamilyInstance(Document document, FamilySymbol symbol) : base(document)
        {
            Symbol = symbol;
            TypeId = symbol?.Id ?? ElementId.InvalidElementId;
            Name = symbol?.Name ?? "";
        }

        public FamilySymbol Symbol { get; set; }
        public Element Host { get; set; }
        public XYZ FacingOrientation { get; set; }

        public Structure.StructuralMaterialType StructuralMaterialType { get; set; } = Structure.StructuralMaterialType.Undefined;
    }
}
