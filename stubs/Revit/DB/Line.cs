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

        private bool _unbound;

        /// <summary>An unbound line: the whole infinite line through the origin along the direction.</summary>
        public static Line CreateUnbound(XYZ origin, XYZ direction) => new Line(origin, origin + direction.Normalize()) { _unbound = true };

        public new bool IsBound => !_unbound;

        /// <summary>
        /// How this line meets another (the plain case of two lines): Overlap with the crossing
        /// point when they cross within their bounds, Disjoint when they do not meet; collinear
        /// lines compare by the stretch they cover.
        /// </summary>
        public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray resultArray)
        {
            resultArray = null;
            var other = curve as Line;
            if (other == null)
                throw new NotSupportedException("The stand-in intersects lines only.");
            XYZ r = Direction, s = other.Direction, qp = other.Origin - Origin;
            var cross = r.CrossProduct(s);
            if (cross.IsZeroLength())
            {
                if (!qp.CrossProduct(r).IsZeroLength())
                    return SetComparisonResult.Disjoint;
                // Collinear: an unbound line equals every line along it (as Revit answers); two
                // bound lines are compared by the stretch of the line they cover.
                if (!IsBound || !other.IsBound)
                    return SetComparisonResult.Equal;
                double a0 = 0, a1 = Length;
                double b0 = (other.GetEndPoint(0) - Origin).DotProduct(r), b1 = (other.GetEndPoint(1) - Origin).DotProduct(r);
                if (b0 > b1) { var t0 = b0; b0 = b1; b1 = t0; }
                const double eps = 1e-9;
                if (b1 < a0 - eps || b0 > a1 + eps)
                    return SetComparisonResult.Disjoint;
                if (Math.Abs(a0 - b0) <= eps && Math.Abs(a1 - b1) <= eps)
                    return SetComparisonResult.Equal;
                if (b0 >= a0 - eps && b1 <= a1 + eps)
                    return SetComparisonResult.Superset;
                if (a0 >= b0 - eps && a1 <= b1 + eps)
                    return SetComparisonResult.Subset;
                return SetComparisonResult.Overlap;
            }
            if (Math.Abs(qp.DotProduct(cross)) > 1e-9)
                return SetComparisonResult.Disjoint;
            double t = qp.CrossProduct(s).DotProduct(cross) / cross.DotProduct(cross);
            double u = qp.CrossProduct(r).DotProduct(cross) / cross.DotProduct(cross);
            const double tolerance = 1e-9;
            if ((IsBound && (t < -tolerance || t > Length + tolerance)) || (other.IsBound && (u < -tolerance || u > other.Length + tolerance)))
                return SetComparisonResult.Disjoint;
            resultArray = new IntersectionResultArray();
            resultArray.Append(new IntersectionResult(Origin + r * t));
            return SetComparisonResult.Overlap;
        }
    }
}
