using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlvoNo.Geometry
{
    public static class IntersectionUtils
    {
        /// <summary>
        /// The points where the segment enters and leaves the element's solids; empty when it misses them.
        /// </summary>
        public static List<XYZ> FindIntersectionsMethod(Line line, Element element)
        {
            List<XYZ> result = new List<XYZ>();
            foreach (Solid solid in element.GetSolids(false))
            {
                SolidCurveIntersection intersection = solid.IntersectWithCurve(line, new SolidCurveIntersectionOptions());
                for (int i = 0; i < intersection.SegmentCount; i++)
                {
                    result.Add(intersection.GetCurveSegment(i).GetEndPoint(0));
                    result.Add(intersection.GetCurveSegment(i).GetEndPoint(1));
                }
            }
            return result;
        }
    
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

        /// <summary>
        /// Where two lines cross in plan (at the first line's height), or null when they are
        /// parallel or a bound line does not reach the crossing.
        /// </summary>
        public static XYZ GetLinesIntersectionPoint(this Line first, Line second)
        {
            XYZ p = first.Origin;
            XYZ r = first.Direction;
            XYZ q = second.Origin;
            XYZ s = second.Direction;
            double denominator = r.X * s.Y - r.Y * s.X;
            if (System.Math.Abs(denominator) < 1e-9)
            {
                return null;
            }
            double t = ((q.X - p.X) * s.Y - (q.Y - p.Y) * s.X) / denominator;
            double u = ((q.X - p.X) * r.Y - (q.Y - p.Y) * r.X) / denominator;
            const double tolerance = 1e-6;
            if ((first.IsBound && (t < -tolerance || t > first.Length + tolerance)) || (second.IsBound && (u < -tolerance || u > second.Length + tolerance)))
            {
                return null;
            }
            return p + r * t;
        }
    }
}
