using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace AlvoNo.Geometry
{
    public static class CurveUtils
    {
        /// <summary>
        /// The start (0) or end (1) point of the curve.
        /// </summary>
        public static XYZ GetEndPoint(Curve curve, int index)
        {
            return curve.GetEndPoint(index);
        }

        /// <summary>
        /// The curve moved down (or up) to Z = 0; a line stays a line, other curves are moved.
        /// </summary>
        public static Curve GetHorizontalLineZ0(this Curve curve)
        {
            var start = curve.GetEndPoint(0);
            var end = curve.GetEndPoint(1);
            if (curve is Line)
            {
                return Line.CreateBound(new XYZ(start.X, start.Y, 0), new XYZ(end.X, end.Y, 0));
            }
            return curve.CreateTransformed(Transform.CreateTranslation(new XYZ(0, 0, -start.Z)));
        }

        /// <summary>
        /// The unit vector from the curve's start point to its end point.
        /// </summary>
        public static XYZ GetVectorOfCurve(this Curve curve)
        {
            return (curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();
        }

        /// <summary>
        /// Whether the point lies on the curve (an unbound curve counts along its whole line) within the tolerance.
        /// </summary>
        public static bool IsOnCurve(this Curve curve, XYZ point, double tolerance)
        {
            return curve.Distance(point) <= tolerance;
        }

        /// <summary>
        /// Whether the curve lies on the other curve: both its end points are on it within the tolerance.
        /// </summary>
        public static bool IsOnCurve(this Curve curve, Curve other, double tolerance)
        {
            return other.IsOnCurve(curve.GetEndPoint(0), tolerance) && other.IsOnCurve(curve.GetEndPoint(1), tolerance);
        }

        public static bool IsPointOnCurve(this Curve curve, XYZ point)
        {
            return curve.IsOnCurve(point, PointUtils.Tolerance);
        }

        /// <summary>
        /// Two curves are equal when their end points match, in either direction.
        /// </summary>
        public static bool IsCurvesEqual(this Curve curve, Curve other, double tolerance)
        {
            var a0 = curve.GetEndPoint(0);
            var a1 = curve.GetEndPoint(1);
            var b0 = other.GetEndPoint(0);
            var b1 = other.GetEndPoint(1);
            return (a0.IsAlmostEqualTo(b0, tolerance) && a1.IsAlmostEqualTo(b1, tolerance))
                || (a0.IsAlmostEqualTo(b1, tolerance) && a1.IsAlmostEqualTo(b0, tolerance));
        }

        /// <summary>
        /// The line made longer by the given lengths before its start and after its end.
        /// </summary>
        public static Curve LenthenCurve(this Curve curve, double startLength, double endLength)
        {
            var direction = curve.GetVectorOfCurve();
            return Line.CreateBound(curve.GetEndPoint(0) - direction * startLength, curve.GetEndPoint(1) + direction * endLength);
        }

        public static XYZ GetMiddlePointOfCurve(this Curve curve)
        {
            return curve.Evaluate(0.5, true);
        }

        /// <summary>
        /// The start point, the middle point and the end point of the curve.
        /// </summary>
        public static List<XYZ> GetCurvePointsAll(this Curve curve)
        {
            return new List<XYZ> { curve.GetEndPoint(0), curve.GetMiddlePointOfCurve(), curve.GetEndPoint(1) };
        }

        public static List<XYZ> GetEndPoints(this Curve curve)
        {
            return new List<XYZ> { curve.GetEndPoint(0), curve.GetEndPoint(1) };
        }

        /// <summary>
        /// The end points of all the curves, in order, without repeating a point already listed.
        /// </summary>
        public static List<XYZ> GetPointsOfCurves(this IEnumerable<Curve> curves)
        {
            var points = new List<XYZ>();
            foreach (var curve in curves)
            {
                foreach (var point in curve.GetEndPoints())
                {
                    if (!points.Any(p => p.EqualsXYZ(point)))
                    {
                        points.Add(point);
                    }
                }
            }
            return points;
        }

        /// <summary>
        /// Whether the two lines run in the same or the opposite direction.
        /// </summary>
        public static bool AreParallel(this Curve curve, Curve other, double tolerance)
        {
            return curve.GetVectorOfCurve().CrossProduct(other.GetVectorOfCurve()).GetLength() <= tolerance;
        }

        /// <summary>
        /// The curves without those equal (either direction) to a curve earlier in the list.
        /// </summary>
        public static List<Curve> RemoveDuplicates(this List<Curve> curves)
        {
            var result = new List<Curve>();
            foreach (var curve in curves)
            {
                if (!result.Any(c => c.IsCurvesEqual(curve, PointUtils.Tolerance)))
                {
                    result.Add(curve);
                }
            }
            return result;
        }

        /// <summary>
        /// Two lists hold the same curves when each curve of one has an equal curve in the other.
        /// </summary>
        public static bool AreEqual(this List<Curve> curves, List<Curve> others)
        {
            return curves.Count == others.Count
                && curves.All(c => others.Any(o => o.IsCurvesEqual(c, PointUtils.Tolerance)))
                && others.All(o => curves.Any(c => c.IsCurvesEqual(o, PointUtils.Tolerance)));
        }

        /// <summary>
        /// Collinear lines joined into one line between their two most distant end points; null
        /// when the lines do not lie on one line.
        /// </summary>
        public static Curve ConnectToOneLineByMostDistantPoints(List<Curve> curves)
        {
            if (curves == null || curves.Count == 0)
            {
                return null;
            }
            var first = curves[0];
            var unbound = first.Clone();
            unbound.MakeUnbound();
            if (!curves.All(c => c.AreParallel(first, 0.0001) && c.IsOnCurve(unbound, 0.001)))
            {
                return null;
            }
            var points = curves.GetPointsOfCurves();
            XYZ a = null;
            XYZ b = null;
            double max = -1;
            for (int i = 0; i < points.Count; i++)
            {
                for (int j = i + 1; j < points.Count; j++)
                {
                    var distance = points[i].DistanceTo(points[j]);
                    if (distance > max)
                    {
                        max = distance;
                        a = points[i];
                        b = points[j];
                    }
                }
            }
            return a == null ? null : LineUtils.NewLineBound(a, b);
        }


        /// <summary>
        /// The end points of the curves; with distinct set a point already listed is skipped, with
        /// middle points set each curve's middle point is added too.
        /// </summary>
        public static List<XYZ> GetPointsOfCurves(List<Curve> curves, bool distinct, bool withMiddlePoints)
        {
            var points = new List<XYZ>();
            foreach (var curve in curves)
            {
                var curvePoints = withMiddlePoints ? curve.GetCurvePointsAll() : curve.GetEndPoints();
                foreach (var point in curvePoints)
                {
                    if (!distinct || !points.Any(p => p.EqualsXYZ(point)))
                    {
                        points.Add(point);
                    }
                }
            }
            return points;
        }

        public static Curve CurveProjectionOnPlane(Curve curve, Plane plane)
        {
            return ProjectionUtils.CurveProjectionOnPlane(curve, plane);
        }

        public static bool ArePointsOnCurve(Curve curve, List<XYZ> points)
        {
            return points.All(p => curve.IsOnCurve(p, PointUtils.Tolerance));
        }

        /// <summary>
        /// The line cut in two at the point on it; null when the point is an end or lies off it.
        /// </summary>
        public static List<Curve> SplitCurve(Curve curve, XYZ point)
        {
            var start = curve.GetEndPoint(0);
            var end = curve.GetEndPoint(1);
            if (point.EqualsXYZ(start) || point.EqualsXYZ(end) || !curve.IsOnCurve(point, PointUtils.Tolerance))
            {
                return null;
            }
            return new List<Curve> { LineUtils.NewLineBound(start, point), LineUtils.NewLineBound(point, end) };
        }

        /// <summary>
        /// The curve's unit direction from start to end.
        /// </summary>
        public static XYZ Direction(this Curve curve)
        {
            return curve.GetVectorOfCurve();
        }

        /// <summary>
        /// The curves chained so each ends where the next starts (curves reversed as needed unless
        /// reversing is not allowed); null when they do not form one chain.
        /// </summary>
        public static List<Curve> GetContiguosCurves(this List<Curve> curves, bool allowReversing = true)
        {
            if (curves == null || curves.Count == 0)
            {
                return null;
            }
            var remaining = new List<Curve>(curves.Skip(1));
            var chain = new List<Curve> { curves[0] };
            while (remaining.Count > 0)
            {
                var end = chain[chain.Count - 1].GetEndPoint(1);
                var next = remaining.FirstOrDefault(c => c.GetEndPoint(0).EqualsXYZ(end) || (allowReversing && c.GetEndPoint(1).EqualsXYZ(end)));
                if (next == null)
                {
                    return null;
                }
                remaining.Remove(next);
                chain.Add(next.GetEndPoint(0).EqualsXYZ(end) ? next : next.CreateReversed());
            }
            return chain;
        }

        /// <summary>
        /// The curves ordered by where their middle points lie along the direction.
        /// </summary>
        public static List<Curve> OrderCurvesByDirection(this List<Curve> curves, XYZ direction)
        {
            return curves.OrderBy(c => c.GetMiddlePointOfCurve().DotProduct(direction)).ToList();
        }

        public static CurveArray ConvertToArray(this List<Curve> curves)
        {
            var array = new CurveArray();
            curves.ForEach(array.Append);
            return array;
        }

        /// <summary>
        /// The arc from the first point to the second through the third.
        /// </summary>
        public static Arc NewArc(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            return Arc.Create(end0, end1, pointOnArc);
        }

        /// <summary>
        /// Whether the curves, taken as they come, chain end to start into a closed loop (within
        /// the tolerance).
        /// </summary>
        public static bool CheckIfLoopIsClosed(List<Curve> curves, Document document, double tolerance)
        {
            if (curves == null || curves.Count < 2)
            {
                return false;
            }
            for (int i = 0; i < curves.Count; i++)
            {
                if (!curves[i].GetEndPoint(1).IsAlmostEqualTo(curves[(i + 1) % curves.Count].GetEndPoint(0), tolerance))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
