using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlvoNo.Geometry.Extensions
{
    public static class CurveExtensions
    {
        /// <summary>
        /// The curves as loops: a new loop starts wherever a curve does not begin where the one
        /// before it ended.
        /// </summary>
        public static IList<CurveLoop> ToCurveLoopList(this CurveArray curves)
        {
            var loops = new List<CurveLoop>();
            CurveLoop loop = null;
            XYZ lastEnd = null;
            foreach (Curve curve in curves)
            {
                if (loop == null || !curve.GetEndPoint(0).IsAlmostEqualTo(lastEnd, 1e-6))
                {
                    loop = new CurveLoop();
                    loops.Add(loop);
                }
                loop.Append(curve);
                lastEnd = curve.GetEndPoint(1);
            }
            return loops;
        }

        /// <summary>
        /// Whether the curves have the same ends, in either direction (within the tolerance).
        /// </summary>
        public static bool AreEqualInAnyDirection(this Curve curve, Curve other, double tolerance)
        {
            XYZ a0 = curve.GetEndPoint(0), a1 = curve.GetEndPoint(1), b0 = other.GetEndPoint(0), b1 = other.GetEndPoint(1);
            return (a0.IsAlmostEqualTo(b0, tolerance) && a1.IsAlmostEqualTo(b1, tolerance)) || (a0.IsAlmostEqualTo(b1, tolerance) && a1.IsAlmostEqualTo(b0, tolerance));
        }
    }
}
