// Stand-in for Revit's Autodesk.Revit.DB.WallType: a wall type with its kind and total width (feet).
namespace Autodesk.Revit.DB
{
    public class WallType : ElementType
    {
        public WallType(Document document, WallKind kind, double width) : base(document)
        {
            Kind = kind;
            Width = width;
        }

        public WallKind Kind { get; }
        public double Width { get; }
    }
}
