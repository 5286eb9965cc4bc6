using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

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

        public static Line NewLineBound(this XYZ start, XYZ end)
        {
            return Line.CreateBound(start, end);
        }

        /// <summary>
        /// An unbound line through the point in the direction.
        /// </summary>
        public static Line NewLineUnbound(XYZ origin, XYZ direction)
        {
            return Line.CreateUnbound(origin, direction);
        }

        public static XYZ GetEndPoint(Line line, int index)
        {
            return line.GetEndPoint(index);
        }

        public static Line ReverseLine(this Line line)
        {
            return Line.CreateBound(line.GetEndPoint(1), line.GetEndPoint(0));
        }

        /// <summary>
        /// The end points of the lines, without repeating a point already listed.
        /// </summary>
        public static List<XYZ> GetPointsOfLines(this List<Line> lines)
        {
            return lines.Cast<Curve>().GetPointsOfCurves();
        }

        public static Line NewLine(XYZ start, XYZ end, bool bound)
        {
            return Line.CreateBound(start, end);
        }

        /// <summary>
        /// The infinite line through the line's start along its direction.
        /// </summary>
        public static Line MakeLineUnbound(this Line line)
        {
            return Line.CreateUnbound(CurveUtils.GetEndPoint(line, 0), line.Direction);
        }

        public static XYZ GetLineMiddle(this Line line)
        {
            return (CurveUtils.GetEndPoint(line, 0) + CurveUtils.GetEndPoint(line, 1)) / 2;
        }

        /// <summary>
        /// The line shifted by the vector.
        /// </summary>
        public static Line MoveLine(Line line, XYZ vector)
        {
            return Line.CreateBound(CurveUtils.GetEndPoint(line, 0) + vector, CurveUtils.GetEndPoint(line, 1) + vector);
        }
    }
}
