// Stand-in for Revit's Autodesk.Revit.DB.FamilyInstance: a placed family type; here a line-based
// one (a beam) along its location curve.
namespace Autodesk.Revit.DB
{
    public class FamilyInstance : Element
    {
        public FamilyInstance(Document document, FamilySymbol symbol, Curve locationLine, BuiltInCategory category) : base(document)
        {
            Symbol = symbol;
            TypeId = symbol?.Id ?? ElementId.InvalidElementId;
            Category = new Category(category);
            Location = locationLine == null ? null : new LocationCurve(locationLine);
        }

        public FamilySymbol Symbol { get; }
        public ElementId StructuralMaterialId { get; set; } = ElementId.InvalidElementId;

        public Element Host { get; set; }
        public XYZ HandOrientation { get; set; }
    }
}
