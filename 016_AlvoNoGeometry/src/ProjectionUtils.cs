using Autodesk.Revit.DB;

namespace AlvoNo.Geometry
{
    public static class ProjectionUtils
    {
        /// <summary>
        /// The point projected onto the face; null when the projection falls outside the face.
        /// </summary>
        public static XYZ GetPointProjected(this Face face, XYZ point)
        {
            return face.Project(point)?.XYZPoint;
        }

        /// <summary>
        /// The foot of the perpendicular from the point to the curve; null when it falls beyond the
        /// ends of a bound curve.
        /// </summary>
        public static XYZ GetPointProjectedPerpendicular(this Curve curve, XYZ point)
        {
            var unbound = curve.Clone();
            unbound.MakeUnbound();
            var foot = unbound.Project(point).XYZPoint;
            return curve.IsOnCurve(foot, PointUtils.Tolerance) ? foot : null;
        }

        /// <summary>
        /// The line projected perpendicularly onto the plane.
        /// </summary>
        public static Curve CurveProjectionOnPlane(this Curve curve, Plane plane)
        {
            var start = plane.PointProjectionOnPlane(curve.GetEndPoint(0));
            var end = plane.PointProjectionOnPlane(curve.GetEndPoint(1));
            return start.EqualsXYZ(end) ? null : LineUtils.NewLineBound(start, end);
        }

        /// <summary>
        /// The point's perpendicular foot on the line; on a bound line it is kept between the ends.
        /// </summary>
        public static XYZ GetPointProjected(Line line, XYZ point)
        {
            XYZ origin = line.Origin;
            XYZ direction = line.Direction;
            double t = (point - origin).DotProduct(direction);
            if (line.IsBound)
            {
                t = System.Math.Max(0, System.Math.Min(line.Length, t));
            }
            return origin + direction * t;
        }
    }
}
