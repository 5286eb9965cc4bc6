// Stand-in for Revit's Autodesk.Revit.DB.Line: a straight bounded segment.
using System;

namespace Autodesk.Revit.DB
{
    public class Line : Curve
    {
        private Line(XYZ start, XYZ end) { Ends[0] = start; Ends[1] = end; }

        public static Line CreateBound(XYZ start, XYZ end)
        {
            if (start.IsAlmostEqualTo(end, 1e-6))
                throw new ArgumentsInconsistentException("Curve length is too small for Revit's tolerance.");
            return new Line(start, end);
        }

        public XYZ Origin => Ends[0];
        public XYZ Direction => (Ends[1] - Ends[0]).Normalize();

        public override XYZ Evaluate(double parameter, bool normalized)
        {
            var t = normalized ? parameter : parameter / Length;
            return Ends[0] + (Ends[1] - Ends[0]) * t;
        }

        public override Curve CreateTransformed(Transform transform) =>
            new Line(transform.OfPoint(Ends[0]), transform.OfPoint(Ends[1]));

        public override Curve CreateReversed() => new Line(Ends[1], Ends[0]);

        public static Line CreateUnbound(XYZ origin, XYZ direction)
        {
            var line = new Line(origin, origin + direction.Normalize());
            line.MakeUnbound();
            return line;
        }
    }
}
