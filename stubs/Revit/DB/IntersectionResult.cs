// Stand-in for Revit's Autodesk.Revit.DB.IntersectionResult: a point where curves meet.
namespace Autodesk.Revit.DB
{
    public class IntersectionResult
    {
        internal IntersectionResult(XYZ point) { XYZPoint = point; }

        public XYZ XYZPoint { get; }
    }
}
