// Stand-in for Revit's Autodesk.Revit.DB.BooleanOperationsUtils: the plain planar case only: the
// intersection of two vertical prisms (a flat top face, a flat bottom face, upright sides), the
// second one's plan convex; the first one's plan is clipped by it and the heights overlapped. An
// empty result is a solid with no faces. Other operations and shapes are not part of the stand-in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class BooleanOperationsUtils
    {
        public static Solid ExecuteBooleanOperation(Solid solid0, Solid solid1, BooleanOperationsType booleanType)
        {
            if (booleanType != BooleanOperationsType.Intersect)
                throw new NotSupportedException("The stand-in computes intersections only.");
            if (!Prism(solid0, out var plan0, out var bottom0, out var top0) || !Prism(solid1, out var plan1, out var bottom1, out var top1))
                throw new NotSupportedException("The stand-in intersects vertical prisms only.");
            double bottom = Math.Max(bottom0, bottom1);
            double top = Math.Min(top0, top1);
            var plan = top > bottom ? Clip(plan0, plan1) : new List<XYZ>();
            if (plan.Count < 3 || Math.Abs(SignedArea(plan)) < 1e-9)
                return new Solid(new Face[0]);
            return ToSolid(plan, bottom, top);
        }

        /// <summary>The prism's plan (its top face's outer loop, Z dropped) and its heights.</summary>
        private static bool Prism(Solid solid, out List<XYZ> plan, out double bottom, out double top)
        {
            plan = null;
            bottom = top = 0;
            var faces = solid.Faces.Cast<Face>().OfType<PlanarFace>().ToList();
            var topFace = faces.FirstOrDefault(f => f.FaceNormal.Z > 0.999);
            var bottomFace = faces.FirstOrDefault(f => f.FaceNormal.Z < -0.999);
            if (topFace == null || bottomFace == null || faces.Count != solid.Faces.Size || faces.Any(f => f != topFace && f != bottomFace && Math.Abs(f.FaceNormal.Z) > 1e-9))
                return false;
            plan = topFace.GetEdgesAsCurveLoops()[0].Select(c => new XYZ(c.GetEndPoint(0).X, c.GetEndPoint(0).Y, 0)).ToList();
            top = topFace.Origin.Z;
            bottom = bottomFace.Origin.Z;
            return true;
        }

        /// <summary>A vertical prism over the plan between the heights, its faces' normals outward.</summary>
        internal static Solid ToSolid(IList<XYZ> plan, double bottom, double top)
        {
            var ring = SignedArea(plan) < 0 ? plan.Reverse().ToList() : plan.ToList();
            var upper = ring.Select(p => new XYZ(p.X, p.Y, top)).ToList();
            var lower = ring.Select(p => new XYZ(p.X, p.Y, bottom)).Reverse().ToList();
            var faces = new List<Face> { new PlanarFace(upper), new PlanarFace(lower) };
            for (int i = 0; i < ring.Count; i++)
            {
                var a = ring[i];
                var b = ring[(i + 1) % ring.Count];
                faces.Add(new PlanarFace(new List<XYZ> { new XYZ(b.X, b.Y, top), new XYZ(a.X, a.Y, top), new XYZ(a.X, a.Y, bottom), new XYZ(b.X, b.Y, bottom) }));
            }
            return new Solid(faces);
        }

        // Sutherland-Hodgman: keeps the part of the subject inside each edge of the convex clipper.
        private static List<XYZ> Clip(IList<XYZ> subject, IList<XYZ> clipper)
        {
            double orientation = Math.Sign(SignedArea(clipper));
            var output = subject.ToList();
            for (int i = 0; i < clipper.Count && output.Count > 0; i++)
            {
                var a = clipper[i];
                var b = clipper[(i + 1) % clipper.Count];
                var input = output;
                output = new List<XYZ>();
                for (int j = 0; j < input.Count; j++)
                {
                    var p = input[j];
                    var q = input[(j + 1) % input.Count];
                    double sp = Side(a, b, p) * orientation;
                    double sq = Side(a, b, q) * orientation;
                    if (sp >= 0)
                        output.Add(p);
                    if (sp * sq < 0)
                        output.Add(p + (q - p) * (sp / (sp - sq)));
                }
            }
            return output;
        }

        private static double Side(XYZ a, XYZ b, XYZ p) => (b.X - a.X) * (p.Y - a.Y) - (b.Y - a.Y) * (p.X - a.X);

        private static double SignedArea(IList<XYZ> polygon)
        {
            double s = 0;
            for (int i = 0; i < polygon.Count; i++)
                s += polygon[i].X * polygon[(i + 1) % polygon.Count].Y - polygon[(i + 1) % polygon.Count].X * polygon[i].Y;
            return s / 2;
        }
    }
}
