// Stand-in for Revit's Autodesk.Revit.DB.PlanarFace: a flat face bounded by straight-edged polygons.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class PlanarFace : Face
    {
        private readonly List<List<XYZ>> _loops;
        private readonly Plane _plane;

        /// <summary>A face bounded by an outer polygon and optional hole polygons, all in one plane.</summary>
        public PlanarFace(IList<XYZ> outer, params IList<XYZ>[] holes)
        {
            _loops = new List<List<XYZ>> { outer.ToList() };
            _loops.AddRange(holes.Select(h => h.ToList()));
            var normal = XYZ.Zero;
            for (int i = 0; i < outer.Count; i++)
            {
                var a = outer[i];
                var b = outer[(i + 1) % outer.Count];
                normal = normal + (a - outer[0]).CrossProduct(b - outer[0]);
            }

            var p = Plane.CreateByNormalAndOrigin(normal, outer[0]);
            _plane = Plane.CreateByThreePoints(outer[0], outer[0] + p.XVec, outer[0] + p.YVec);
        }

        public XYZ FaceNormal => _plane.Normal;
        public XYZ Origin => _plane.Origin;

        public override double Area
        {
            get
            {
                double area = 0;
                foreach (var loop in _loops)
                {
                    var uv = loop.Select(ToUV).ToList();
                    double a = 0;
                    for (int i = 0; i < uv.Count; i++)
                    {
                        var p = uv[i];
                        var q = uv[(i + 1) % uv.Count];
                        a += p.U * q.V - q.U * p.V;
                    }
                    area += loop == _loops[0] ? System.Math.Abs(a / 2) : -System.Math.Abs(a / 2);
                }
                return area;
            }
        }

        public override IList<CurveLoop> GetEdgesAsCurveLoops()
        {
            var result = new List<CurveLoop>();
            foreach (var loop in _loops)
            {
                var curveLoop = new CurveLoop();
                for (int i = 0; i < loop.Count; i++)
                    curveLoop.Append(Line.CreateBound(loop[i], loop[(i + 1) % loop.Count]));
                result.Add(curveLoop);
            }
            return result;
        }

        public override IntersectionResult Project(XYZ point)
        {
            var uv = ToUV(point);
            if (!IsInside(uv))
                return null;
            var projected = _plane.Origin + _plane.XVec * uv.U + _plane.YVec * uv.V;
            return new IntersectionResult(projected, projected.DistanceTo(point));
        }

        public override SetComparisonResult Intersect(Curve curve, out IntersectionResultArray results)
        {
            results = null;
            var a = curve.Point(0);
            var d = curve.Point(1) - a;
            var denom = d.DotProduct(FaceNormal);
            if (System.Math.Abs(denom) < 1e-12)
                return SetComparisonResult.Disjoint;
            var t = (Origin - a).DotProduct(FaceNormal) / denom;
            if (!(curve.Unbounded) && (t < -1e-9 || t > 1 + 1e-9))
                return SetComparisonResult.Disjoint;
            var hit = a + d * t;
            if (!IsInside(ToUV(hit)))
                return SetComparisonResult.Disjoint;
            results = new IntersectionResultArray();
            results.Append(new IntersectionResult(hit, 0));
            return SetComparisonResult.Overlap;
        }

        /// <summary>Inside the outer loop and outside every hole; points on an edge count as inside.</summary>
        public override bool IsInside(UV point)
        {
            bool inside = false;
            foreach (var loop in _loops)
            {
                var uv = loop.Select(ToUV).ToList();
                for (int i = 0; i < uv.Count; i++)
                {
                    var p = uv[i];
                    var q = uv[(i + 1) % uv.Count];
                    if (OnSegment(point, p, q))
                        return true;
                    if ((p.V > point.V) != (q.V > point.V) &&
                        point.U < (q.U - p.U) * (point.V - p.V) / (q.V - p.V) + p.U)
                        inside = !inside;
                }
            }
            return inside;
        }

        private static bool OnSegment(UV x, UV p, UV q)
        {
            var cross = (q.U - p.U) * (x.V - p.V) - (q.V - p.V) * (x.U - p.U);
            var len = System.Math.Sqrt((q.U - p.U) * (q.U - p.U) + (q.V - p.V) * (q.V - p.V));
            if (System.Math.Abs(cross) > 1e-7 * System.Math.Max(1, len))
                return false;
            var dot = (x.U - p.U) * (q.U - p.U) + (x.V - p.V) * (q.V - p.V);
            return dot >= -1e-9 && dot <= len * len + 1e-9;
        }

        private UV ToUV(XYZ point)
        {
            _plane.Project(point, out var uv, out _);
            return uv;
        }
    }
}
