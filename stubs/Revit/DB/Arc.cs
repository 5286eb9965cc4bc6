// Stand-in for Revit's Autodesk.Revit.DB.Arc: a bounded circular arc in a plane parallel to XY,
// through its two ends and a point between them.
using System;

namespace Autodesk.Revit.DB
{
    public class Arc : Curve
    {
        private readonly XYZ _mid;

        private Arc(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            Ends[0] = end0;
            Ends[1] = end1;
            _mid = pointOnArc;
            Center = CircleCenter(end0, pointOnArc, end1);
            Radius = Center.DistanceTo(end0);
        }

        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc) => new Arc(end0, end1, pointOnArc);

        public XYZ Center { get; }
        public double Radius { get; }

        public override double Length => Radius * Sweep();

        public override XYZ Evaluate(double parameter, bool normalized)
        {
            double t = normalized ? parameter : parameter / Length;
            double a0 = Math.Atan2(Ends[0].Y - Center.Y, Ends[0].X - Center.X);
            double a = a0 + Direction() * Sweep() * t;
            return new XYZ(Center.X + Radius * Math.Cos(a), Center.Y + Radius * Math.Sin(a), Ends[0].Z + (Ends[1].Z - Ends[0].Z) * t);
        }

        public override Curve CreateTransformed(Transform transform) =>
            new Arc(transform.OfPoint(Ends[0]), transform.OfPoint(Ends[1]), transform.OfPoint(_mid));

        public override Curve CreateReversed() => new Arc(Ends[1], Ends[0], _mid);

        public Curve Clone() => new Arc(Ends[0], Ends[1], _mid);

        // +1 when the arc runs counter-clockwise from end 0 through the middle point to end 1.
        private double Direction()
        {
            double cross = (_mid.X - Ends[0].X) * (Ends[1].Y - Ends[0].Y) - (_mid.Y - Ends[0].Y) * (Ends[1].X - Ends[0].X);
            return cross < 0 ? 1 : -1;
        }

        private double Sweep()
        {
            double a0 = Math.Atan2(Ends[0].Y - Center.Y, Ends[0].X - Center.X);
            double a1 = Math.Atan2(Ends[1].Y - Center.Y, Ends[1].X - Center.X);
            double s = (a1 - a0) * Direction();
            while (s <= 0) s += 2 * Math.PI;
            return s;
        }

        private static XYZ CircleCenter(XYZ a, XYZ b, XYZ c)
        {
            double d = 2 * (a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y));
            if (Math.Abs(d) < 1e-12)
                throw new ArgumentsInconsistentException("The three points are on one line.");
            double a2 = a.X * a.X + a.Y * a.Y, b2 = b.X * b.X + b.Y * b.Y, c2 = c.X * c.X + c.Y * c.Y;
            return new XYZ((a2 * (b.Y - c.Y) + b2 * (c.Y - a.Y) + c2 * (a.Y - b.Y)) / d,
                           (a2 * (c.X - b.X) + b2 * (a.X - c.X) + c2 * (b.X - a.X)) / d, a.Z);
        }
    }
}
