// Stand-in for Revit's Autodesk.Revit.DB.WallType: a wall's type: its kind and width (feet), held
// in its width parameter like Revit's.
namespace Autodesk.Revit.DB
{
    public class WallType : HostObjAttributes
    {
        public WallType(Document document, double width) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Walls);
            AddParameter("Width", StorageType.Double, width, BuiltInParameter.WALL_ATTR_WIDTH_PARAM, isReadOnly: true);
        }

        public WallKind Kind { get; set; } = WallKind.Basic;
        public double Width => get_Parameter(BuiltInParameter.WALL_ATTR_WIDTH_PARAM).AsDouble();

        public CompoundStructure GetCompoundStructure() => Kind == WallKind.Curtain ? null : new CompoundStructure(new[] { new CompoundStructureLayer(Width) });
    }
}
