// Stand-in for Revit's Autodesk.Revit.DB.BoundingBoxIntersectsFilter: elements whose box meets the outline.
namespace Autodesk.Revit.DB
{
    public class BoundingBoxIntersectsFilter : ElementFilter
    {
        private readonly Outline _outline;

        public BoundingBoxIntersectsFilter(Outline outline) { _outline = outline; }

        public override bool PassesFilter(Element element)
        {
            var box = element.get_BoundingBox(null);
            if (box == null)
                return false;
            XYZ a = _outline.MinimumPoint, b = _outline.MaximumPoint;
            return box.Min.X <= b.X && box.Max.X >= a.X && box.Min.Y <= b.Y && box.Max.Y >= a.Y && box.Min.Z <= b.Z && box.Max.Z >= a.Z;
        }
    }
}
