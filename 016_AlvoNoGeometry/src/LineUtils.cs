using Autodesk.Revit.DB;

namespace AlvoNo.Geometry
{
    public static class LineUtils
    {
        /// <summary>
        /// Two lines are equal when they start at the same point and end at the same point.
        /// </summary>
        public static bool AreLinesEqual(Line first, Line second)
        {
            XYZ a0 = CurveUtils.GetEndPoint(first, 0);
            XYZ a1 = CurveUtils.GetEndPoint(first, 1);
            XYZ b0 = CurveUtils.GetEndPoint(second, 0);
            XYZ b1 = CurveUtils.GetEndPoint(second, 1);
            return a0.IsAlmostEqualTo(b0) && a1.IsAlmostEqualTo(b1);
        }

        public static Line NewLineBound(XYZ start, XYZ end)
        {
            return Line.CreateBound(start, end);
        }

        /// <summary>
        /// The line through the origin along the direction (one unit of it stands for the
        /// unbounded line).
        /// </summary>
        public static Line NewLineUnbound(XYZ origin, XYZ direction)
        {
            return Line.CreateBound(origin, origin + direction);
        }

        public static Line NewLine(XYZ start, XYZ end, bool bound)
        {
            return Line.CreateBound(start, end);
        }
    }
}
