// Stand-in for Revit's Autodesk.Revit.DB.Grid: a straight grid line.
namespace Autodesk.Revit.DB
{
    public class Grid : Element
    {
        private Grid(Document document, Line line) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Grids);
            Curve = line;
        }

        public Curve Curve { get; }
        public bool IsCurved => !(Curve is Line);
    }
}
