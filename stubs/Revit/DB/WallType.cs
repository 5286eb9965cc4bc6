// Stand-in for Revit's Autodesk.Revit.DB.WallType: a wall's type and its kind.
namespace Autodesk.Revit.DB
{
    public class WallType : ElementType
    {
        public WallType(Document document, WallKind kind) : base(document) { Kind = kind; }

        public WallKind Kind { get; }
    }
}
