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
            return curve.IsCurvesEqual(other, tolerance);
        }
    }
}
