using System.Collections.Generic;
using System.Linq;
using AlvoNo.Geometry;
using Autodesk.Revit.DB;

namespace AlvoNo.SplitExtentions.Models
{
    /// <summary>
    /// A panel's layout curves sorted by the side of the panel they bound, seen along its side's
    /// directions: left and right across left-to-right, bottom and top across bottom-to-top.
    /// </summary>
    public class LayoutProfile
    {
        private readonly XYZ _normal;
        private readonly XYZ _origin;

        public LayoutProfile(IEnumerable<LayoutCurve> curves, XYZ leftToRight, XYZ bottomToTop, XYZ normal)
        {
            _normal = normal;
            var list = curves.Where(c => c.ModelCurveCurve != null).ToList();
            var points = list.Select(c => c.ModelCurveCurve).ToList().GetPointsOfCurves();
            _origin = points.FirstOrDefault();
            if (points.Count == 0)
            {
                return;
            }
            var centre = points.Aggregate(XYZ.Zero, (s, p) => s + p) / points.Count;
            foreach (var curve in list)
            {
                var outward = curve.ModelCurveCurve.GetMiddlePointOfCurve() - centre;
                var alongLeftRight = outward.DotProduct(leftToRight);
                var alongBottomTop = outward.DotProduct(bottomToTop);
                if (System.Math.Abs(alongLeftRight) >= System.Math.Abs(alongBottomTop))
                {
                    (alongLeftRight > 0 ? RightSideCurves : LeftSideCurves).Add(curve);
                }
                else
                {
                    (alongBottomTop > 0 ? TopCurves : BottomCurves).Add(curve);
                }
            }
        }

        public List<LayoutCurve> TopCurves { get; } = new List<LayoutCurve>();

        public List<LayoutCurve> BottomCurves { get; } = new List<LayoutCurve>();

        public List<LayoutCurve> LeftSideCurves { get; } = new List<LayoutCurve>();

        public List<LayoutCurve> RightSideCurves { get; } = new List<LayoutCurve>();

        /// <summary>
        /// The plane the profile lies in; null for an empty profile.
        /// </summary>
        public Plane GetPlane()
        {
            return _origin == null ? null : Plane.CreateByNormalAndOrigin(_normal, _origin);
        }
    }
}
