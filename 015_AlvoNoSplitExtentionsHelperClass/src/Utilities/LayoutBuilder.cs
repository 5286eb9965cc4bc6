using System;
using System.Collections.Generic;
using System.Linq;
using AlvoNo.ElementUtils.StorageClasses;
using AlvoNo.Geometry;
using AlvoNo.SplitExtentions.Enums;
using AlvoNo.SplitExtentions.Models;
using AlvoNo.SplitExtentions.Persistance;
using Autodesk.Revit.DB;
using SXYZ = AlvoNo.Revit.Extentions.Serialization.XYZ;

namespace AlvoNo.SplitExtentions.Utilities
{
    /// <summary>
    /// Builds and rebuilds the panels of a region and their layout curves: every panel edge gets
    /// a model line (a curve equal to one the side already has is reused), and lines no panel
    /// uses any more are deleted.
    /// </summary>
    internal static class LayoutBuilder
    {
        private const double Tolerance = 1e-6;

        /// <summary>
        /// Where a region is cut along the direction between min and max: every panel width
        /// (the first panel as wide as the settings' first width when that is narrower), or the
        /// length divided into equal panels no wider than the spacing.
        /// </summary>
        public static List<double> GetCuts(double min, double max, PanelLayoutSplitSettings panelSplit, double? firstWidth = null)
        {
            var cuts = new List<double>();
            var length = max - min;
            if (panelSplit.StudSpacingType == SpacingType.Divide)
            {
                var count = Math.Max(1, (int)Math.Ceiling(length / panelSplit.StudSpacing - 1e-9));
                for (int i = 1; i < count; i++)
                {
                    cuts.Add(min + length * i / count);
                }
                return cuts;
            }
            var width = panelSplit.MaxStudSpacing;
            if (width <= Tolerance)
            {
                return cuts;
            }
            var first = firstWidth ?? (panelSplit.Spacing > Tolerance && panelSplit.Spacing < width ? panelSplit.Spacing : width);
            for (var x = min + first; x < max - 1e-4; x += width)
            {
                cuts.Add(x);
            }
            return cuts;
        }

        /// <summary>
        /// The direction the side's panels are measured along (their width): left to right for
        /// panels running lengthwise (bottom to top, as precast panels between supports), bottom to
        /// top for panels split by width.
        /// </summary>
        public static XYZ GetSplitDirection(HostSide side)
        {
            return side.SplitBy == SplitType.Length ? side.GetActualLRV() : side.GetActualBTV();
        }

        /// <summary>
        /// New panels of the region for the polygons (in order along the split direction).
        /// </summary>
        public static List<SidePanel> NewPanels(HostSide side, MainPanel mainPanel, IEnumerable<List<XYZ>> polygons)
        {
            return polygons.Select(polygon => new SidePanel
            {
                GUID = Guid.NewGuid().ToString(),
                HostSideGUID = side.Guid,
                MainPanelGUID = mainPanel.GUID,
                LRV = side.HostSideVectors.LRV,
                BTV = side.HostSideVectors.BTV,
                NV = side.HostSideVectors.NV,
                ProfilePoints = polygon.Select(p => new SXYZ(p)).ToList()
            }).ToList();
        }

        /// <summary>
        /// Gives each of the panels its layout curves (its outline's edges: region curves on the
        /// region's outline, panel curves elsewhere), then deletes the side's lines no longer used.
        /// </summary>
        public static void AssignCurves(HostSplitM host, HostSide side, MainPanel mainPanel, IEnumerable<SidePanel> panels, IEnumerable<LayoutCurve> previousCurves)
        {
            var doc = host.DocH.Doc;
            var known = side.SidePanels.SelectMany(p => p.AllPanelLayoutCurves).Concat(previousCurves).Where(c => c.UID != null)
                .GroupBy(c => c.UID).Select(g => g.First()).ToList();
            var region = mainPanel.GetPolygon();
            var normal = side.HostSideVectors.NV.GetXYZ();
            foreach (var panel in panels)
            {
                panel.AllPanelLayoutCurves = new List<LayoutCurve>();
                foreach (var edge in PolygonUtils.Edges(panel.Points()))
                {
                    var curve = known.FirstOrDefault(c => c.IsSameCurve(edge) && doc.GetElement(c.UID) != null);
                    if (curve == null)
                    {
                        var onRegionOutline = PolygonUtils.IsOnBoundary(region, edge.GetMiddlePointOfCurve());
                        curve = CreateLayoutCurve(host, side, edge, onRegionOutline, normal);
                        known.Add(curve);
                    }
                    panel.AllPanelLayoutCurves.Add(curve.CopyFor(panel.GUID));
                }
            }
            DeleteUnused(host, known);
        }

        /// <summary>
        /// Deletes the model lines of the curves that no panel of the host uses.
        /// </summary>
        public static void DeleteUnused(HostSplitM host, IEnumerable<LayoutCurve> curves)
        {
            var used = new HashSet<string>(host.HostInfoPersistance.AllLayoutCurves().Select(c => c.UID).Where(u => u != null));
            foreach (var curve in curves.Where(c => c.UID != null && !used.Contains(c.UID)))
            {
                var element = host.DocH.Doc.GetElement(curve.UID);
                if (element != null)
                {
                    host.DocH.Doc.Delete(element.Id);
                }
            }
        }

        private static LayoutCurve CreateLayoutCurve(HostSplitM host, HostSide side, Curve edge, bool region, XYZ normal)
        {
            var doc = host.DocH.Doc;
            var element = CreateLine(host, edge, region, normal);
            var curve = new LayoutCurve
            {
                UID = element.UniqueId,
                HostGuid = host.HostModel.HostElement.UniqueId,
                HostSideGuids = new List<string> { side.Guid },
                IsRegionCurve = region,
                StoredCurve = new SerializableCurveGeneral { SerializedCurve = SerializableCurveFactory.Create(edge) },
                Document = doc
            };
            host.CurveSchema.Save(element, curve);
            return curve;
        }

        /// <summary>
        /// The line drawn for a layout curve: an instance of the loaded layout line family when
        /// layout curves are family instances, else a model line in the layout line style.
        /// </summary>
        private static Element CreateLine(HostSplitM host, Curve edge, bool region, XYZ normal)
        {
            var doc = host.DocH.Doc;
            var useFamily = region ? LayoutCurve.UseFamilyForLayoutCurves : LayoutCurve.UseFamilyForPanelLayoutCurves;
            var symbol = region ? LayoutCurve.RegionLayoutCurveSymbol : LayoutCurve.PanelLayoutCurveSymbol;
            if (useFamily && symbol != null && symbol.Document == doc && edge is Line line)
            {
                if (!symbol.IsActive)
                {
                    symbol.Activate();
                }
                var level = doc.GetElement(host.HostModel.HostElement.LevelId) as Level;
                return doc.Create.NewFamilyInstance(line, symbol, level, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
            }
            var sketchPlane = SketchPlane.Create(doc, Plane.CreateByNormalAndOrigin(normal, edge.GetEndPoint(0)));
            var modelCurve = doc.Create.NewModelCurve(edge, sketchPlane);
            modelCurve.LineStyle = LayoutCurve.GetLineStyle(doc, region);
            return modelCurve;
        }
    }
}
