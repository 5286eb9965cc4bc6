using Autodesk.Revit.DB;

namespace AlvoNo.Geometry
{
    public static class ProjectionUtils
    {
        /// <summary>
        /// The point's perpendicular foot on the line; on a bound line it is kept between the ends.
        /// </summary>
        public static XYZ GetPointProjected(Line line, XYZ point)
        {
            XYZ origin = CurveUtils.GetEndPoint(line, 0);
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
