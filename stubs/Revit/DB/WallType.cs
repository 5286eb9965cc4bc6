// Stand-in for Revit's Autodesk.Revit.DB.WallType: a wall's type, its kind and total width (feet).
namespace Autodesk.Revit.DB
{
    public class WallType : ElementType
    {
        public WallType(Document document, WallKind kind) : base(document) { Kind = kind; }

        public WallType(Document document, WallKind kind, double width) : this(document, kind) { Width = width; }

        public WallKind Kind { get; }
        public double Width { get; set; }
    }
}
