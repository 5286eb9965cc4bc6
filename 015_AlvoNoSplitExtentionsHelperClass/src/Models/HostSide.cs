using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using AlvoNo.ElementUtils;
using AlvoNo.SplitExtentions.Enums;
using AlvoNo.SplitExtentions.Persistance;
using Autodesk.Revit.DB;

namespace AlvoNo.SplitExtentions.Models
{
    /// <summary>
    /// A split face of a host: its Guid is the face's, it keeps how and with which settings it was
    /// split, its directions and its regions.
    /// </summary>
    public class HostSide
    {
        public string Guid { get; set; }

        public LayerType Layer { get; set; }

        public SplitType SplitBy { get; set; }

        public bool SplitBySegments { get; set; }

        public HostLayoutSplitSettings AppliedSettings { get; set; }

        public HostSideVectors HostSideVectors { get; set; } = new HostSideVectors();

        public List<MainPanel> MainPanels { get; set; } = new List<MainPanel>();

        /// <summary>
        /// The panels of all regions, region by region.
        /// </summary>
        [XmlIgnore]
        public List<SidePanel> SidePanels => MainPanels.SelectMany(m => m.SidePanels).ToList();

        /// <summary>
        /// The left-to-right direction (the region's own panels share the side's).
        /// </summary>
        public XYZ GetActualLRV(MainPanel mainPanel = null)
        {
            return HostSideVectors.LRV.GetXYZ();
        }

        public XYZ GetActualBTV(MainPanel mainPanel = null)
        {
            return HostSideVectors.BTV.GetXYZ();
        }

        /// <summary>
        /// Whether a floor made for one of the side's panels is still in the document.
        /// </summary>
        public bool ContainsAnyCreatedPanel(Document doc)
        {
            return SidePanels.Any(p => !string.IsNullOrEmpty(p.CreatedElementGUID) && doc.GetElement(p.CreatedElementGUID) != null);
        }

        public bool IsFirst(MainPanel mainPanel, string panelGuid)
        {
            return mainPanel?.SidePanels.FirstOrDefault()?.GUID == panelGuid;
        }

        public bool IsLast(MainPanel mainPanel, string panelGuid)
        {
            return mainPanel?.SidePanels.LastOrDefault()?.GUID == panelGuid;
        }

        /// <summary>
        /// The panel next to the given one in its region: the one before it, or the one after it.
        /// </summary>
        public SidePanel GetAdjacentSidePanel(MainPanel mainPanel, string panelGuid, bool previous)
        {
            var panels = mainPanel?.SidePanels ?? new List<SidePanel>();
            var index = panels.FindIndex(p => p.GUID == panelGuid);
            var adjacent = previous ? index - 1 : index + 1;
            return index < 0 || adjacent < 0 || adjacent >= panels.Count ? null : panels[adjacent];
        }
    }
}
