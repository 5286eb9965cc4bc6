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
}
}
