using Autodesk.Revit.DB;

namespace AlvoNo.Geometry
{
    public static class VectorUtils
    {
        /// <summary>
        /// Two vectors are equal on either side when they point the same way or opposite ways.
        /// </summary>
        public static bool IsVectorsEqualAnySide(this XYZ vector, XYZ other)
        {
            var a = vector.Normalize();
            var b = other.Normalize();
            return a.IsAlmostEqualTo(b, PointUtils.Tolerance) || a.IsAlmostEqualTo(b.Negate(), PointUtils.Tolerance);
        }
    }
}
