// Stand-in for Revit's Autodesk.Revit.DB.Opening: a hole cut in a host (floor) along a boundary.
namespace Autodesk.Revit.DB
{
    public class Opening : Element
    {
        public Opening(Document document, Element host, CurveArray boundary) : base(document)
        {
            Host = host;
            BoundaryCurves = boundary;
            Category = new Category(BuiltInCategory.OST_FloorOpening);
            LevelId = host?.LevelId ?? ElementId.InvalidElementId;
        }

        public Element Host { get; }
        public CurveArray BoundaryCurves { get; }
        public bool IsRectBoundary => BoundaryCurves.Size == 4;
    }
}
