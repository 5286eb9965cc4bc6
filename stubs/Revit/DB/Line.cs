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
        /// How this line meets another (the plain case of two lines): Equal when both are unbound
        /// and coincident, Overlap with the crossing point when they cross within their bounds,
        /// Disjoint otherwise.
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
                return !IsBound && !other.IsBound ? SetComparisonResult.Equal : SetComparisonResult.Overlap;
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
