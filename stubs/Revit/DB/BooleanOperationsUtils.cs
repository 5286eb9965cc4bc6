// Stand-in for Revit's Autodesk.Revit.DB.BooleanOperationsUtils: the plain planar case only: the
// intersection of two vertical prisms whose second plan polygon is convex (the first polygon is
// clipped by it); the heights overlap. Other operations are not part of the stand-in.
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
            double bottom = Math.Max(solid0.Bottom, solid1.Bottom);
            double top = Math.Min(solid0.Top, solid1.Top);
            if (solid0.IsEmpty || solid1.IsEmpty || top <= bottom)
                return new Solid(new List<XYZ>(), 0, 0);
            return new Solid(Clip(solid0.Polygon, solid1.Polygon), bottom, top);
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
