// Stand-in for Revit's Autodesk.Revit.DB.CurveLoop: a chain of curves, end to start.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> _curves = new List<Curve>();

        public static CurveLoop Create(IList<Curve> curves)
        {
            var loop = new CurveLoop();
            foreach (var curve in curves)
                loop.Append(curve);
            return loop;
        }

        public void Append(Curve curve) => _curves.Add(curve);

        public IEnumerator<Curve> GetEnumerator() => _curves.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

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
            var normal = new XYZ(x, y, z);
            if (normal.IsZeroLength())
                throw new InvalidOperationException("The curve loop is not planar.");
            return Plane.CreateByNormalAndOrigin(normal, _curves[0].GetEndPoint(0));
        }
    }
}
