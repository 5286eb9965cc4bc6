using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using AlvoNo.ElementUtils;
using AlvoNo.Geometry;
using Autodesk.Revit.DB;
using SXYZ = AlvoNo.Revit.Extentions.Serialization.XYZ;

namespace AlvoNo.SplitExtentions.Models
{
    /// <summary>
    /// One panel of a region: its layout curves (outline and holes), the directions of its side
    /// and, once made, the floor created for it.
    /// </summary>
    public class SidePanel
    {
        public string GUID { get; set; }

        public string HostSideGUID { get; set; }

        public string MainPanelGUID { get; set; }

        /// <summary>
        /// The unique id of the floor created for the panel; null before one is made.
        /// </summary>
        public string CreatedElementGUID { get; set; }

        public SXYZ LRV { get; set; }

        public SXYZ BTV { get; set; }

        public SXYZ NV { get; set; }

        /// <summary>
        /// The panel's outline, in order.
        /// </summary>
        public List<SXYZ> ProfilePoints { get; set; } = new List<SXYZ>();

        public List<LayoutCurve> AllPanelLayoutCurves { get; set; } = new List<LayoutCurve>();

        public List<LayoutCurve> AllInnerLoopCurves { get; set; } = new List<LayoutCurve>();

        /// <summary>
        /// The panel's curves on its region's contour.
        /// </summary>
        [XmlIgnore]
        public List<LayoutCurve> AllContourLayoutCurves => AllPanelLayoutCurves.Where(c => c.IsRegionCurve).ToList();

        /// <summary>
        /// The curves of the panel's outline.
        /// </summary>
        [XmlIgnore]
        public List<Curve> LayoutProfileCurves => OuterCurves.Select(c => c.ModelCurveCurve).ToList();

        [XmlIgnore]
        public LayoutProfile LayoutProfile => new LayoutProfile(OuterCurves, LRV.GetXYZ(), BTV.GetXYZ(), NV.GetXYZ());

        private IEnumerable<LayoutCurve> OuterCurves => AllPanelLayoutCurves.Where(c => !AllInnerLoopCurves.Any(i => i.UID == c.UID));

        /// <summary>
        /// The panel's extent along the direction.
        /// </summary>
        public double GetWidth(XYZ direction)
        {
            var points = Points();
            return points.Count == 0 ? 0 : points.Max(p => p.DotProduct(direction)) - points.Min(p => p.DotProduct(direction));
        }

        public double GetFaceWidth(Document doc, LayerType layer, XYZ leftToRight)
        {
            return GetWidth(leftToRight);
        }

        public double GetFaceHeight(Document doc, LayerType layer, XYZ bottomToTop)
        {
            return GetWidth(bottomToTop);
        }

        /// <summary>
        /// The outline's corner lowest along bottom-to-top, then along the direction.
        /// </summary>
        public XYZ GetVertex(Document doc, XYZ bottomToTop, XYZ direction)
        {
            return Points().SortPointsByMultipleDirections(bottomToTop, direction).FirstOrDefault();
        }

        /// <summary>
        /// Where a hole starting at the corner ends: the corner moved up by the panel's height.
        /// </summary>
        public XYZ GetHoleInsertionPoint(Document doc, XYZ bottomToTop, XYZ direction)
        {
            var vertex = GetVertex(doc, bottomToTop, direction);
            return vertex == null ? null : vertex + bottomToTop.Normalize() * GetWidth(bottomToTop);
        }

        internal List<XYZ> Points()
        {
            return ProfilePoints.Select(p => p.GetXYZ()).ToList();
        }
    }
}
