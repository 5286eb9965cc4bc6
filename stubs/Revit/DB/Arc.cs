// Stand-in for Revit's Autodesk.Revit.DB.Arc: a circular arc through three points.
using System;

namespace Autodesk.Revit.DB
{
    public class Arc : Curve
    {
        private readonly XYZ _center;
        private readonly XYZ _xAxis;
        private readonly XYZ _yAxis;
        private readonly double _radius;
        private readonly double _sweep;

        private Arc(XYZ center, XYZ xAxis, XYZ yAxis, double radius, double sweep)
        {
            _center = center;
            _xAxis = xAxis;
            _yAxis = yAxis;
            _radius = radius;
            _sweep = sweep;
            Ends[0] = Evaluate(0, true);
            Ends[1] = Evaluate(1, true);
        }

        public XYZ Center => _center;
        public double Radius => _radius;
        public override double Length => _radius * _sweep;

        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            var a = end0 - pointOnArc;
            var b = end1 - pointOnArc;
            var axb = a.CrossProduct(b);
            if (axb.GetLength() < 1e-9)
                throw new ArgumentsInconsistentException("The points lie on one line.");
            var center = pointOnArc + (b * a.DotProduct(a) - a * b.DotProduct(b)).CrossProduct(axb) / (2 * axb.DotProduct(axb));
            var normal = (end0 - center).CrossProduct(pointOnArc - center).Normalize();
            var xAxis = (end0 - center).Normalize();
            var yAxis = normal.CrossProduct(xAxis);
            var radius = end0.DistanceTo(center);
            var sweep = (end1 - center).AngleOnPlaneTo(xAxis, normal);
            sweep = 2 * Math.PI - sweep;
            return new Arc(center, xAxis, yAxis, radius, sweep == 0 ? 2 * Math.PI : sweep);
        }

        public override XYZ Evaluate(double parameter, bool normalized)
        {
            var angle = normalized ? parameter * _sweep : parameter / _radius;
            return _center + _xAxis * (_radius * Math.Cos(angle)) + _yAxis * (_radius * Math.Sin(angle));
        }

        public override Curve CreateTransformed(Transform transform) =>
            Create(transform.OfPoint(Ends[0]), transform.OfPoint(Ends[1]), transform.OfPoint(Evaluate(0.5, true)));

        public override Curve CreateReversed() => Create(Ends[1], Ends[0], Evaluate(0.5, true));
    }
}
