using Autodesk.Revit.DB;

namespace AlvoNo.Geometry
{
    public static class IntersectionUtils
    {
        /// <summary>
        /// The one point where the two curves cross or touch; null when they do not meet at a single point.
        /// </summary>
        public static XYZ GetCurvesIntersectionPoint(Curve curve1, Curve curve2)
        {
            if (curve1.Intersect(curve2, out IntersectionResultArray results) == SetComparisonResult.Overlap && results != null && results.Size == 1)
            {
                return results.get_Item(0).XYZPoint;
            }
            return null;
        }
    }
}
