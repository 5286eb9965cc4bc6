using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.Geometry.Extensions
{
    public static class CurveArrayUtils
    {
        /// <summary>
        /// The curves ordered end to start, each turned round where needed, starting from the
        /// first; curves that do not connect are left at the end as they were.
        /// </summary>
        public static List<Curve> GetContinuosLinesFromCurveList(List<Curve> curves)
        {
            var remaining = curves.ToList();
            var ordered = new List<Curve>();
            if (remaining.Count == 0)
            {
                return ordered;
            }
            ordered.Add(remaining[0]);
            remaining.RemoveAt(0);
            while (remaining.Count > 0)
            {
                XYZ end = ordered[ordered.Count - 1].GetEndPoint(1);
                int next = remaining.FindIndex(c => c.GetEndPoint(0).IsAlmostEqualTo(end, 1e-6) || c.GetEndPoint(1).IsAlmostEqualTo(end, 1e-6));
                if (next < 0)
                {
                    break;
                }
                Curve curve = remaining[next];
                remaining.RemoveAt(next);
                ordered.Add(curve.GetEndPoint(0).IsAlmostEqualTo(end, 1e-6) ? curve : curve.CreateReversed());
            }
            ordered.AddRange(remaining);
            return ordered;
        }
    }
}
