// Stand-in for Revit's Autodesk.Revit.DB.DimensionType: the type (style) of a dimension.
namespace Autodesk.Revit.DB
{
    public class DimensionType : ElementType
    {
        public DimensionType(Document document) : base(document) { }
    }
}
