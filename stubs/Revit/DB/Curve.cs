// Stand-in for Revit's Autodesk.Revit.DB.Curve: a bounded curve between two end points.
namespace Autodesk.Revit.DB
{
    public abstract class Curve : GeometryObject
    {
        protected XYZ[] Ends = new XYZ[2];

        public bool IsBound => !Unbound;
        public virtual double Length => Ends[0].DistanceTo(Ends[1]);
        public virtual double ApproximateLength => Length;

        /// <summary>Like Revit, an unbound curve has no end points.</summary>
        public XYZ GetEndPoint(int index) => Unbound ? throw new System.InvalidOperationException("The curve is unbound.") : Ends[index];

        /// <summary>The two points a curve is held by, bound or not (the stand-in's own geometry reads them).</summary>
        internal XYZ Point(int index) => Ends[index];

        /// <summary>The references of the ends of a curve of an element's geometry; none for other curves.</summary>
        internal Reference[] EndReferences;

        public Reference GetEndPointReference(int index) => EndReferences?[index];

        public abstract XYZ Evaluate(double parameter, bool normalized);
        public abstract Curve CreateTransformed(Transform transform);
        public abstract Curve CreateReversed();
    
        /// <summary>An unbound curve runs past its end points (lines only in the stand-in).</summary>
        protected bool Unbound;

        public bool IsCyclic => false;

        public Curve Clone()
        {
            var copy = (Curve)MemberwiseClone();
            copy.Ends = (XYZ[])Ends.Clone();
            return copy;
        }

        public void MakeUnbound() => Unbound = true;

        internal bool Unbounded => Unbound;

        /// <summary>
        /// The closest point of the curve to the point (its ends clamp it unless unbound).
        /// </summary>
        public virtual IntersectionResult Project(XYZ point)
        {
            var t = ClosestParameter(point);
            var p = Evaluate(t, true);
            return new IntersectionResult(p, p.DistanceTo(point));
        }

        public double Distance(XYZ point) => Project(point).Distance;

        /// <summary>The normalized parameter of the curve's point closest to the point.</summary>
        protected virtual double ClosestParameter(XYZ point)
        {
            var d = Ends[1] - Ends[0];
            var len2 = d.DotProduct(d);
            var t = len2 == 0 ? 0 : (point - Ends[0]).DotProduct(d) / len2;
            return Unbound ? t : System.Math.Max(0, System.Math.Min(1, t));
        }

        /// <summary>
        /// Intersects two curves as Revit does for straight segments: a single crossing point
        /// gives Overlap with one result, bound collinear lines sharing a part Overlap with the
        /// part's two ends, identical curves Equal, anything else Disjoint.
        /// </summary>
        public SetComparisonResult Intersect(Curve other, out IntersectionResultArray results)
        {
            results = null;
            var p = Ends[0];
            var r = Ends[1] - Ends[0];
            var q = other.Ends[0];
            var s = other.Ends[1] - other.Ends[0];
            const double tol = 1e-9;
            var rxs = r.CrossProduct(s);
            if (rxs.GetLength() < tol * r.GetLength() * s.GetLength())
            {
                // Parallel: identical curves are Equal and bound collinear lines overlap along the
                // part they share; a bound line lying on an unbound one gives Disjoint, which the
                // Smart Floors contour checks read as "lying along".
                bool same = !Unbound && !other.Unbound &&
                    ((p.IsAlmostEqualTo(q, 1e-9) && Ends[1].IsAlmostEqualTo(other.Ends[1], 1e-9)) ||
                     (p.IsAlmostEqualTo(other.Ends[1], 1e-9) && Ends[1].IsAlmostEqualTo(q, 1e-9)));
                if (same)
                    return SetComparisonResult.Equal;
                if (Unbound || other.Unbound || (q - p).CrossProduct(r).GetLength() > 1e-6 * r.GetLength())
                    return SetComparisonResult.Disjoint;
                // The other line's ends as parameters along this one, whose ends are 0 and 1.
                var a = (q - p).DotProduct(r) / r.DotProduct(r);
                var b = (other.Ends[1] - p).DotProduct(r) / r.DotProduct(r);
                var from = System.Math.Max(0, System.Math.Min(a, b));
                var to = System.Math.Min(1, System.Math.Max(a, b));
                if ((to - from) * r.GetLength() <= 1e-9)
                    return SetComparisonResult.Disjoint;
                results = new IntersectionResultArray();
                results.Append(new IntersectionResult(p + r * from, 0));
                results.Append(new IntersectionResult(p + r * to, 0));
                return SetComparisonResult.Overlap;
            }

            // Skew or crossing lines: the closest points of the two lines.
            var w = p - q;
            var aa = r.DotProduct(r);
            var bb = r.DotProduct(s);
            var cc = s.DotProduct(s);
            var dd = r.DotProduct(w);
            var ee = s.DotProduct(w);
            var den = aa * cc - bb * bb;
            var tc = (bb * ee - cc * dd) / den;
            var uc = (aa * ee - bb * dd) / den;
            var pc = p + r * tc;
            var qc = q + s * uc;
            const double pt = 1e-7;
            if (pc.DistanceTo(qc) > 1e-6)
                return SetComparisonResult.Disjoint;
            var lr = System.Math.Sqrt(aa);
            var ls = System.Math.Sqrt(cc);
            if (!Unbound && (tc < -pt / lr || tc > 1 + pt / lr))
                return SetComparisonResult.Disjoint;
            if (!other.Unbound && (uc < -pt / ls || uc > 1 + pt / ls))
                return SetComparisonResult.Disjoint;
            results = new IntersectionResultArray();
            results.Append(new IntersectionResult(pc, 0));
            return SetComparisonResult.Overlap;
        }
    }
}
