// Stand-in for Revit's Autodesk.Revit.DB.Grid: a grid line along a curve.
namespace Autodesk.Revit.DB
{
    public class Grid : Element
    {
        public Grid(Document document, Curve curve) : base(document)
        {
            Curve = curve;
            Category = new Category(BuiltInCategory.OST_Grids);
        }

        public Curve Curve { get; }
    }
}
