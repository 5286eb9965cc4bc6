using AlvoNo.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace AlvoNo.Geometry
{
    public static class PointUtils
    {
        /// <summary>
        /// Distance (feet) under which two points count as the same point.
        /// </summary>
        public const double Tolerance = 0.0001;

        public static bool EqualsXYZ(this XYZ point, XYZ other)
        {
            return point.IsAlmostEqualTo(other, Tolerance);
        }

        public static double GetDistance(this XYZ point, XYZ other)
        {
            return point.DistanceTo(other);
        }

        public static XYZ GetPointWithZ(this XYZ point, double z)
        {
            return new XYZ(point.X, point.Y, z);
        }

        /// <summary>
        /// The points without those equal to a point earlier in the list.
        /// </summary>
        public static List<XYZ> GetDistinctPoints(this List<XYZ> points)
        {
            var result = new List<XYZ>();
            foreach (var point in points)
            {
                if (!result.Any(p => p.EqualsXYZ(point)))
                {
                    result.Add(point);
                }
            }
            return result;
        }

        /// <summary>
        /// Same point within the tolerance of DoubleUtilities; a null point equals nothing.
        /// </summary>
        public static bool IsTwoPointsEqual(this XYZ point1, XYZ point2)
        {
            return point1 != null && point2 != null && DoubleUtilities.IsDoublesEqual(point1.DistanceTo(point2), 0);
        }

        public static XYZ GetXYZWithZ(this XYZ point, double z)
        {
            return point.GetPointWithZ(z);
        }

        /// <summary>
        /// The point lying farthest along the direction.
        /// </summary>
        public static XYZ FindPoint(this List<XYZ> points, XYZ direction)
        {
            return points.OrderByDescending(p => p.DotProduct(direction)).FirstOrDefault();
        }

        public static XYZ GetLowestPoint(this List<XYZ> points)
        {
            return points.OrderBy(p => p.Z).FirstOrDefault();
        }

        public static XYZ GetTopPoint(this List<XYZ> points)
        {
            return points.OrderByDescending(p => p.Z).FirstOrDefault();
        }

        /// <summary>
        /// The points ordered along the first direction, then along the second.
        /// </summary>
        public static List<XYZ> SortPointsByMultipleDirections(this List<XYZ> points, XYZ first, XYZ second)
        {
            return points.OrderBy(p => System.Math.Round(p.DotProduct(first), 4)).ThenBy(p => p.DotProduct(second)).ToList();
        }
    }
}
