// Stand-in for Revit's Autodesk.Revit.DB.FloorType: a floor type of one layer of the given thickness (feet).
namespace Autodesk.Revit.DB
{
    public class FloorType : ElementType
    {
        public FloorType(Document document, string name, double thickness = 1.0) : base(document)
        {
            Name = name;
            Thickness = thickness;
            Category = new Category(BuiltInCategory.OST_Floors);
        }

        public double Thickness { get; }
        public bool IsFoundationSlab { get; }

        public CompoundStructure GetCompoundStructure() => new CompoundStructure(new[] { new CompoundStructureLayer(Thickness) });
    }
}
