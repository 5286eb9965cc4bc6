using Autodesk.Revit.DB;

namespace AlvoNo.Geometry.Extensions
{
    public static class LineExtensions
    {
        /// <summary>
        /// The same line moved so that it starts at the point.
        /// </summary>
        public static Line MoveTo(this Line line, XYZ point)
        {
            return (Line)line.CreateTransformed(Transform.CreateTranslation(point - line.GetEndPoint(0)));
        }

        /// <summary>
        /// The line stretched along itself so that it reaches the point: the nearer end moves there.
        /// </summary>
        public static Line LengthenLineToPoint(this Line line, XYZ point)
        {
            XYZ start = line.GetEndPoint(0);
            XYZ end = line.GetEndPoint(1);
            return start.DistanceTo(point) < end.DistanceTo(point) ? Line.CreateBound(point, end) : Line.CreateBound(start, point);
        }
    }
}
