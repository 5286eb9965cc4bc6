// Stand-in for Revit's Autodesk.Revit.DB.Solid: a closed body given by its faces.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Solid : GeometryObject
    {
        public Solid(IEnumerable<Face> faces) { Faces = new FaceArray(faces); }

        public FaceArray Faces { get; }

        public SolidCurveIntersection IntersectWithCurve(Curve curve, SolidCurveIntersectionOptions options) => new SolidCurveIntersection(this, curve);

        /// <summary>The enclosed volume (faces planar, normals outward): the sum over the faces of a third of area times the origin's distance along the normal.</summary>
        public double Volume
        {
            get
            {
                double volume = 0;
                foreach (Face face in Faces)
                {
                    if (face is PlanarFace planar)
                        volume += planar.Area * planar.Origin.DotProduct(planar.FaceNormal) / 3;
                }
                return System.Math.Abs(volume) < 1e-12 ? 0 : volume;
            }
        }

        /// <summary>The edges of the faces, each shared edge once.</summary>
        public EdgeArray Edges
        {
            get
            {
                var edges = new EdgeArray();
                var seen = new List<(XYZ, XYZ)>();
                foreach (Face face in Faces)
                {
                    foreach (var loop in face.GetEdgesAsCurveLoops())
                    {
                        foreach (var curve in loop)
                        {
                            XYZ a = curve.GetEndPoint(0), b = curve.GetEndPoint(1);
                            if (seen.Exists(e => (e.Item1.IsAlmostEqualTo(a) && e.Item2.IsAlmostEqualTo(b)) || (e.Item1.IsAlmostEqualTo(b) && e.Item2.IsAlmostEqualTo(a))))
                                continue;
                            seen.Add((a, b));
                            edges.Append(new Edge());
                        }
                    }
                }
                return edges;
            }
        }
    }
}
