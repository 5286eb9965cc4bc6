// Stand-in for Revit's Autodesk.Revit.DB.BoundarySegment: one curve of a spatial element's boundary
// and the element that bounds it there.
namespace Autodesk.Revit.DB
{
    public class BoundarySegment
    {
        private readonly Curve _curve;

        public BoundarySegment(Curve curve, ElementId elementId)
        {
            _curve = curve;
            ElementId = elementId;
        }

        public ElementId ElementId { get; }

        public Curve GetCurve() => _curve;
    }
}
