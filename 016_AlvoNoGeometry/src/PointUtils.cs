using AlvoNo.Utilities;
using Autodesk.Revit.DB;

namespace AlvoNo.Geometry
{
    public static class PointUtils
    {
        /// <summary>
        /// Same point within the tolerance of DoubleUtilities; a null point equals nothing.
        /// </summary>
        public static bool IsTwoPointsEqual(this XYZ point1, XYZ point2)
        {
            return point1 != null && point2 != null && DoubleUtilities.IsDoublesEqual(point1.DistanceTo(point2), 0);
        }
    }
}
