/*
 * Splits a curve into consecutive straight segments at the points where other curves cross it.
 * Crossing points are collected, the curve's two endpoints are added, and all points are sorted by
 * distance from the start. Each adjacent pair of points then becomes a bound line, so an arc input
 * also comes back as straight segments.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlvoNo.Geometry;
#endregion

namespace AlvoNo.FloorPanelLayout.Helpers
{
    public static class SplitLineUtils
    {
        public static List<Curve> GetSplittedByIntersectingLines(Curve lineToSplit, IList<Curve> splittingLines)
        {
            List<Curve> intersectedLines = new List<Curve>();
            if (lineToSplit == null)
            {
                throw new ArgumentNullException("lineToSplit");
            }
            if (splittingLines == null)
            {
                throw new ArgumentNullException("splittingLines");
            }
            List<XYZ> intersectionPoints = new List<XYZ>(GetIntersectionPoints(lineToSplit, splittingLines));
            XYZ lineStart = CurveUtils.GetEndPoint(lineToSplit, 0);
            intersectionPoints.Add(lineStart);
            intersectionPoints.Add(CurveUtils.GetEndPoint(lineToSplit, 1));
            // For example, a line from (0,0,0) to (10,0,0) crossed at x=7 and x=3 gives the points
            // 0, 3, 7 and 10, and therefore three segments.
            intersectionPoints.Sort((p1, p2) => p1.DistanceTo(lineStart).CompareTo(p2.DistanceTo(lineStart)));
            return GetLinesFromPoints(intersectionPoints);
        }

        private static List<Curve> GetLinesFromPoints(IList<XYZ> points)
        {
            List<Curve> lines = new List<Curve>();
            XYZ first = points[0];
            // n points yield n−1 lines. With no crossings, the result is a single line between the
            // two endpoints.
            for (int i = 1; i < points.Count; i++)
            {
                XYZ second = points[i];
                Line newLine = LineUtils.NewLineBound(first, second);
                lines.Add(newLine);
                first = second;
            }
            return lines;
        }

        private static List<XYZ> GetIntersectionPoints(Curve lineToSplit, IList<Curve> splittingLines)
        {
            List<XYZ> intersectionPoints = new List<XYZ>();
            XYZ lineToSplitFirst = CurveUtils.GetEndPoint(lineToSplit, 0);
            XYZ lineToSplitLast = CurveUtils.GetEndPoint(lineToSplit, 1);
            foreach (Curve otherLine in splittingLines)
            {
                XYZ otherLineFirst = CurveUtils.GetEndPoint(otherLine, 0);
                XYZ otherLineLast = CurveUtils.GetEndPoint(otherLine, 1);
                IntersectionResultArray intersection = null;
                SetComparisonResult result = lineToSplit.Intersect(otherLine, out intersection);
                // Only results with exactly one intersection point are used. Multi-point results
                // are skipped.
                if (result == SetComparisonResult.Overlap && intersection != null && intersection.Size == 1)
                {
                    XYZ intersectionPoint = intersection.get_Item(0).XYZPoint;
                    // Points that lie on an endpoint, or that duplicate a point already collected,
                    // are excluded so that no segment joins two equal points.
                    if (!PointUtils.EqualsXYZ(intersectionPoint, lineToSplitFirst) &&
                        !PointUtils.EqualsXYZ(intersectionPoint, lineToSplitLast) &&
                    intersectionPoints.Any(p => (PointUtils.EqualsXYZ(p, intersectionPoint))) == false)
                    {
                        intersectionPoints.Add(intersectionPoint);
                    }
                }
            }
            return intersectionPoints;
        }
    }
}
