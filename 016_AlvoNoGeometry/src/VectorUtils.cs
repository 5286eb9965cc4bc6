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

        public static XYZ GetCrossProduct(XYZ vector, XYZ other)
        {
            return vector.CrossProduct(other);
        }

        /// <summary>
        /// The unit vector from the start point to the end point.
        /// </summary>
        public static XYZ GetVector(XYZ start, XYZ end)
        {
            return (end - start).Normalize();
        }

        /// <summary>
        /// Whether the vectors point the same way (opposite vectors are not equal).
        /// </summary>
        public static bool IsVectorsEqual(XYZ vector, XYZ other)
        {
            return vector.Normalize().IsAlmostEqualTo(other.Normalize(), PointUtils.Tolerance);
        }

        public static bool AreEqualInAnyDirection(this XYZ vector, XYZ other)
        {
            return vector.IsVectorsEqualAnySide(other);
        }

        /// <summary>
        /// The vector's projection onto the XY plane.
        /// </summary>
        public static XYZ Get2DVector(this XYZ vector)
        {
            return new XYZ(vector.X, vector.Y, 0);
        }

        /// <summary>
        /// The vector that moves the point onto the target point.
        /// </summary>
        public static XYZ GetTranslationVector(this XYZ point, XYZ target)
        {
            return target - point;
        }
    }
}
