// Stand-in for Revit's Autodesk.Revit.DB.CurveLoop: a chain of curves, closed when it ends where it starts.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> _curves = new List<Curve>();

        public static CurveLoop Create(IList<Curve> curves)
        {
            var loop = new CurveLoop();
            foreach (var c in curves)
                loop.Append(c);
            return loop;
        }

        public void Append(Curve curve) => _curves.Add(curve);

        public IEnumerator<Curve> GetEnumerator() => _curves.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>Whether the loop turns counterclockwise seen from the tip of the normal.</summary>
        public bool IsCounterclockwise(XYZ normal)
        {
            var n = normal.Normalize();
            double area = 0;
            var origin = _curves[0].GetEndPoint(0);
            foreach (var c in _curves)
                area += (c.GetEndPoint(0) - origin).CrossProduct(c.GetEndPoint(1) - origin).DotProduct(n);
            return area > 0;
        }

        /// <summary>The plane the loop lies in (Newell's normal through its first point).</summary>
        public Plane GetPlane()
        {
            double x = 0, y = 0, z = 0;
            foreach (var curve in _curves)
            {
                var p = curve.GetEndPoint(0);
                var q = curve.GetEndPoint(1);
                x += (p.Y - q.Y) * (p.Z + q.Z);
                y += (p.Z - q.Z) * (p.X + q.X);
                z += (p.X - q.X) * (p.Y + q.Y);
            }
            return Plane.CreateByNormalAndOrigin(new XYZ(x, y, z), _curves[0].GetEndPoint(0));
        }
    }
}
