using System.Collections.Generic;
using System.Linq;
using AlvoNo.Geometry;
using Autodesk.Revit.DB;

namespace AlvoNo.SplitExtentions.Utilities
{
    /// <summary>
    /// Plain planar polygon operations for layouts: clipping by half-planes, cutting by lines and
    /// measuring along directions.
    /// </summary>
    internal static class PolygonUtils
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// The part of the polygon where the points' position along the direction is at least
        /// (keepAbove) or at most the value.
        /// </summary>
        public static List<XYZ> Clip(List<XYZ> polygon, XYZ direction, double value, bool keepAbove)
        {
            var result = new List<XYZ>();
            for (int i = 0; i < polygon.Count; i++)
            {
                var p = polygon[i];
                var q = polygon[(i + 1) % polygon.Count];
                var dp = (p.DotProduct(direction) - value) * (keepAbove ? 1 : -1);
                var dq = (q.DotProduct(direction) - value) * (keepAbove ? 1 : -1);
                if (dp >= -Tolerance)
                {
                    result.Add(p);
                }
                if ((dp > Tolerance && dq < -Tolerance) || (dp < -Tolerance && dq > Tolerance))
                {
                    result.Add(p + (q - p) * (dp / (dp - dq)));
                }
            }
            return Clean(result);
        }

        /// <summary>
        /// The polygon's pieces between the values along the direction (values in increasing order).
        /// </summary>
        public static List<List<XYZ>> Strips(List<XYZ> polygon, XYZ direction, IList<double> cuts)
        {
            var pieces = new List<List<XYZ>>();
            var rest = polygon;
            foreach (var cut in cuts)
            {
                pieces.Add(Clip(rest, direction, cut, false));
                rest = Clip(rest, direction, cut, true);
            }
            pieces.Add(rest);
            return pieces.Where(p => Area(p) > Tolerance).ToList();
        }

        /// <summary>
        /// The polygon cut in two by the line through the point along the direction (in the plane
        /// of the normal); a line that misses it gives the polygon itself.
        /// </summary>
        public static List<List<XYZ>> SplitByLine(List<XYZ> polygon, XYZ normal, XYZ point, XYZ lineDirection)
        {
            var across = normal.CrossProduct(lineDirection).Normalize();
            var value = point.DotProduct(across);
            return new[] { Clip(polygon, across, value, true), Clip(polygon, across, value, false) }
                .Where(p => Area(p) > Tolerance).ToList();
        }

        /// <summary>
        /// The union of two polygons that share a whole edge (run in opposite directions); null
        /// when they share none.
        /// </summary>
        public static List<XYZ> JoinAlongEdge(List<XYZ> first, List<XYZ> second)
        {
            for (int i = 0; i < first.Count; i++)
            {
                var a = first[i];
                var b = first[(i + 1) % first.Count];
                for (int j = 0; j < second.Count; j++)
                {
                    if (!second[j].IsAlmostEqualTo(b, Tolerance) || !second[(j + 1) % second.Count].IsAlmostEqualTo(a, Tolerance))
                    {
                        continue;
                    }
                    var joined = new List<XYZ>();
                    for (int k = 1; k <= first.Count; k++)
                    {
                        joined.Add(first[(i + k) % first.Count]);
                    }
                    for (int k = 2; k < second.Count; k++)
                    {
                        joined.Add(second[(j + k) % second.Count]);
                    }
                    return Clean(joined);
                }
            }
            return null;
        }

        public static double Min(List<XYZ> polygon, XYZ direction) => polygon.Min(p => p.DotProduct(direction));

        public static double Max(List<XYZ> polygon, XYZ direction) => polygon.Max(p => p.DotProduct(direction));

        public static double Area(List<XYZ> polygon)
        {
            if (polygon.Count < 3)
            {
                return 0;
            }
            var sum = XYZ.Zero;
            for (int i = 1; i < polygon.Count - 1; i++)
            {
                sum = sum + (polygon[i] - polygon[0]).CrossProduct(polygon[i + 1] - polygon[0]);
            }
            return sum.GetLength() / 2;
        }

        public static List<Curve> Edges(List<XYZ> polygon)
        {
            var edges = new List<Curve>();
            for (int i = 0; i < polygon.Count; i++)
            {
                edges.Add(LineUtils.NewLineBound(polygon[i], polygon[(i + 1) % polygon.Count]));
            }
            return edges;
        }

        /// <summary>
        /// Whether the point lies on one of the polygon's edges.
        /// </summary>
        public static bool IsOnBoundary(List<XYZ> polygon, XYZ point)
        {
            return Edges(polygon).Any(e => e.IsOnCurve(point, 0.001));
        }

        // Drops repeated points and points on a straight run, so every corner is a real corner.
        private static List<XYZ> Clean(List<XYZ> points)
        {
            var distinct = new List<XYZ>();
            foreach (var p in points)
            {
                if (distinct.Count == 0 || !distinct[distinct.Count - 1].IsAlmostEqualTo(p, Tolerance))
                {
                    distinct.Add(p);
                }
            }
            if (distinct.Count > 1 && distinct[0].IsAlmostEqualTo(distinct[distinct.Count - 1], Tolerance))
            {
                distinct.RemoveAt(distinct.Count - 1);
            }
            var result = new List<XYZ>();
            for (int i = 0; i < distinct.Count; i++)
            {
                var prev = distinct[(i + distinct.Count - 1) % distinct.Count];
                var next = distinct[(i + 1) % distinct.Count];
                var p = distinct[i];
                if ((p - prev).CrossProduct(next - p).GetLength() > Tolerance * (p - prev).GetLength())
                {
                    result.Add(p);
                }
            }
            return result;
        }
    }
}
