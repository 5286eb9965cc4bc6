using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.FramingDimensioning.BusinessLogic.Comparers.Equality
{
    /// <summary>
    /// Vectors are equal when they are parallel, in the same or the opposite sense.
    /// </summary>
    public class ParallelVectorEqualityComparer : IEqualityComparer<XYZ>
    {
        private const double Tolerance = 1e-6;

        public bool Equals(XYZ vector1, XYZ vector2)
        {
            return vector1.Normalize().CrossProduct(vector2.Normalize()).GetLength() < Tolerance;
        }

        /// <summary>
        /// The unit vector turned to one sense and rounded, so parallel vectors share a hash.
        /// </summary>
        public int GetHashCode(XYZ vector)
        {
            var unit = vector.Normalize();
            var sign = unit.X < -Tolerance || (Math.Abs(unit.X) < Tolerance && (unit.Y < -Tolerance || (Math.Abs(unit.Y) < Tolerance && unit.Z < 0))) ? -1 : 1;
            return Math.Round(sign * unit.X, 4).GetHashCode() ^ (Math.Round(sign * unit.Y, 4).GetHashCode() * 31) ^ (Math.Round(sign * unit.Z, 4).GetHashCode() * 961);
        }
    }
}
