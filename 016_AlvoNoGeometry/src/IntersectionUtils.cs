using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlvoNo.Geometry
{
    public static class IntersectionUtils
    {
        /// <summary>
        /// The points where the segment enters and leaves the element's solid, taken as the
        /// element's bounding box; empty when it misses it or the element has no box.
        /// </summary>
        public static List<XYZ> FindIntersectionsMethod(Line line, Element element)
        {
            List<XYZ> result = new List<XYZ>();
            BoundingBoxXYZ box = element.get_BoundingBox(null);
            if (box == null)
            {
                return result;
            }
            XYZ a = line.GetEndPoint(0);
            XYZ d = line.GetEndPoint(1) - a;
            double t0 = 0, t1 = 1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12)
                {
                    if (a[i] < box.Min[i] || a[i] > box.Max[i])
                    {
                        return result;
                    }
                    continue;
                }
                double ta = (box.Min[i] - a[i]) / d[i], tb = (box.Max[i] - a[i]) / d[i];
                t0 = Math.Max(t0, Math.Min(ta, tb));
                t1 = Math.Min(t1, Math.Max(ta, tb));
            }
            if (t0 > t1)
            {
                return result;
            }
            result.Add(a + d * t0);
            if (t1 - t0 > 1e-9)
            {
                result.Add(a + d * t1);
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
