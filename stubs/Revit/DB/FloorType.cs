// Stand-in for Revit's Autodesk.Revit.DB.FloorType: a floor's type (name and thickness in feet).
namespace Autodesk.Revit.DB
{
    public class FloorType : HostObjAttributes
    {
        public FloorType(Document document) : base(document) { }

        /// <summary>A floor type of the given thickness (feet), held in its thickness parameter like Revit's.</summary>
        public FloorType(Document document, double thickness) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Floors);
            AddParameter("Default Thickness", StorageType.Double, thickness, BuiltInParameter.FLOOR_ATTR_DEFAULT_THICKNESS_PARAM, isReadOnly: true);
        }

        public bool IsFoundationSlab { get; set; }

        public CompoundStructure GetCompoundStructure() =>
            new CompoundStructure(new[] { new CompoundStructureLayer(get_Parameter(BuiltInParameter.FLOOR_ATTR_DEFAULT_THICKNESS_PARAM)?.AsDouble() ?? 0) });
    }
}
