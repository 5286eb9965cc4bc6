// Stand-in for Revit's Autodesk.Revit.DB.SolidCurveIntersection: the parts of a straight curve that
// lie inside a solid of planar faces (Solid.IntersectWithCurve).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class SolidCurveIntersection
    {
        private readonly List<Curve> _segments = new List<Curve>();

        /// <summary>
        /// The curve is cut where it crosses a face; each piece whose middle lies inside the solid
        /// is a segment, touching pieces joined.
        /// </summary>
        internal SolidCurveIntersection(Solid solid, Curve curve)
        {
            XYZ a = curve.Point(0), d = curve.Point(1) - a;
            var cuts = new List<double> { 0, 1 };
            foreach (Face face in solid.Faces)
            {
                if (face.Intersect(curve, out var results) == SetComparisonResult.Overlap)
                    cuts.Add((results.get_Item(0).XYZPoint - a).DotProduct(d) / d.DotProduct(d));
            }
            cuts = cuts.Where(t => t >= 0 && t <= 1).OrderBy(t => t).ToList();
            double start = -1, end = -1;
            for (int i = 0; i + 1 < cuts.Count; i++)
            {
                if (cuts[i + 1] - cuts[i] < 1e-9 || !Inside(solid, a + d * ((cuts[i] + cuts[i + 1]) / 2)))
                    continue;
                if (start >= 0 && cuts[i] - end > 1e-9)
                {
                    _segments.Add(Line.CreateBound(a + d * start, a + d * end));
                    start = -1;
                }
                if (start < 0)
                    start = cuts[i];
                end = cuts[i + 1];
            }
            if (start >= 0)
                _segments.Add(Line.CreateBound(a + d * start, a + d * end));
        }

        public int SegmentCount => _segments.Count;

        public Curve GetCurveSegment(int index) => _segments[index];

        /// <summary>Inside when a ray from the point, in a direction no face edge of a model lies along, crosses the faces an odd number of times.</summary>
        private static bool Inside(Solid solid, XYZ point)
        {
            var corners = solid.Faces.SelectMany(f => f.GetEdgesAsCurveLoops()).SelectMany(l => l).Select(c => c.GetEndPoint(0)).ToList();
            double reach = 2 * corners.Max(c => c.DistanceTo(point)) + 1;
            var ray = Line.CreateBound(point, point + new XYZ(0.3137, 0.5711, 0.7583).Normalize() * reach);
            return solid.Faces.Count(f => f.Intersect(ray, out _) == SetComparisonResult.Overlap) % 2 == 1;
        }
    }
}
