using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using AlvoNo.ElementUtils;
using AlvoNo.GeometryAnalyzer.HostModel;
using AlvoNo.SplitExtentions.Persistance.Schemas;
using Autodesk.Revit.DB;

namespace AlvoNo.SplitExtentions.Models
{
    /// <summary>
    /// The layout of one host: its split sides, kept on the host through its schema.
    /// </summary>
    public class HostInfo
    {
        public string HostGuid { get; set; }

        public LayerType Layer { get; set; }

        public List<HostSide> HostSides { get; set; } = new List<HostSide>();

        [XmlIgnore]
        public HostInfoPersistanceSchema Schema { get; set; }

        public HostSide FindHostSide(HostFaceM face)
        {
            return face == null ? null : FindHostSide(face.Guid);
        }

        public HostSide FindHostSide(string guid)
        {
            return HostSides.Find(s => s.Guid == guid);
        }

        public MainPanel FindMainPanel(string guid)
        {
            return HostSides.SelectMany(s => s.MainPanels).FirstOrDefault(m => m.GUID == guid);
        }

        public SidePanel FindPanel(string guid)
        {
            return guid == null ? null : HostSides.SelectMany(s => s.SidePanels).FirstOrDefault(p => p.GUID == guid);
        }

        /// <summary>
        /// Keeps the layout on the host, and each layout curve's data on its model line; a host
        /// with no sides left loses its layout data.
        /// </summary>
        public void SaveInfo(Document doc, string hostGuid, LayerType layer, LayoutCurvePersistanceSchema curveSchema)
        {
            HostGuid = hostGuid;
            Layer = layer;
            var host = doc.GetElement(hostGuid);
            if (host == null)
            {
                return;
            }
            if (HostSides.Count == 0)
            {
                Schema.DeleteInfo(host);
                return;
            }
            LinkCurvesToPanels();
            Schema.Save(host, this);
            foreach (var curve in AllLayoutCurves().GroupBy(c => c.UID).Select(g => g.First()))
            {
                var element = curve.UID == null ? null : doc.GetElement(curve.UID);
                if (element != null)
                {
                    curveSchema.Save(element, curve);
                }
            }
        }

        /// <summary>
        /// Every copy of a layout curve lists all the panels, regions and sides that use it.
        /// </summary>
        internal void LinkCurvesToPanels()
        {
            var uses = HostSides.SelectMany(s => s.MainPanels.SelectMany(m => m.SidePanels.SelectMany(p =>
                p.AllPanelLayoutCurves.Concat(p.AllInnerLoopCurves).Select(c => new { Curve = c, Side = s, Main = m, Panel = p })))).ToList();
            foreach (var group in uses.Where(u => u.Curve.UID != null).GroupBy(u => u.Curve.UID))
            {
                var sides = group.Select(u => u.Side.Guid).Distinct().ToList();
                var mains = group.Select(u => u.Main.GUID).Distinct().ToList();
                var panels = group.Select(u => u.Panel.GUID).Distinct().ToList();
                foreach (var use in group)
                {
                    use.Curve.HostGuid = HostGuid;
                    use.Curve.HostSideGuids = sides.ToList();
                    use.Curve.MainPanelGuids = mains.ToList();
                    use.Curve.SidePanelGuids = panels.ToList();
                }
            }
        }

        internal IEnumerable<LayoutCurve> AllLayoutCurves()
        {
            return HostSides.SelectMany(s => s.SidePanels).SelectMany(p => p.AllPanelLayoutCurves.Concat(p.AllInnerLoopCurves));
        }

        internal void AttachDocument(Document doc)
        {
            foreach (var curve in AllLayoutCurves())
            {
                curve.Document = doc;
            }
        }
    }
}
