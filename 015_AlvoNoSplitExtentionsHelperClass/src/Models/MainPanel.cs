using System.Collections.Generic;
using System.Linq;
using AlvoNo.SplitExtentions.Persistance;
using Autodesk.Revit.DB;
using SXYZ = AlvoNo.Revit.Extentions.Serialization.XYZ;

namespace AlvoNo.SplitExtentions.Models
{
    /// <summary>
    /// A region of a side (the part between its borders and segments) with the panels it is cut
    /// into and the settings it was cut with. RecreatePanels asks for its panel floors to be made
    /// again after a change.
    /// </summary>
    public class MainPanel
    {
        public string GUID { get; set; }

        public string HostSideGUID { get; set; }

        public HostLayoutSplitSettings AppliedSettings { get; set; }

        public bool RecreatePanels { get; set; }

        public List<SidePanel> SidePanels { get; set; } = new List<SidePanel>();

        /// <summary>
        /// The region's outline, in order.
        /// </summary>
        public List<SXYZ> ProfilePoints { get; set; } = new List<SXYZ>();

        internal List<XYZ> GetPolygon() => ProfilePoints.Select(p => p.GetXYZ()).ToList();
    }
}
