using Autodesk.Revit.DB;

namespace AlvoNo.Geometry
{
    public static class IntersectionUtils
    {
        /// <summary>
        /// Where two lines cross in plan (at the first line's height), or null when they are
        /// parallel or a bound line does not reach the crossing.
        /// </summary>
        public static XYZ GetLinesIntersectionPoint(this Line first, Line second)
        {
            XYZ p = CurveUtils.GetEndPoint(first, 0);
            XYZ r = first.Direction;
            XYZ q = CurveUtils.GetEndPoint(second, 0);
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
