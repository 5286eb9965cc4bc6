using System;
using System.Collections.Generic;
using System.Linq;
using AlvoNo.Geometry;
using AlvoNo.GeometryAnalyzer.HostModel;
using AlvoNo.SplitExtentions.Enums;
using AlvoNo.SplitExtentions.Models;
using AlvoNo.SplitExtentions.Persistance;
using Autodesk.Revit.DB;
using SXYZ = AlvoNo.Revit.Extentions.Serialization.XYZ;

namespace AlvoNo.SplitExtentions.Utilities
{
    public static class HostFaceSplitUtils
    {
        /// <summary>
        /// Splits one face of the host into a side: its outline is one region (with split by
        /// segments, regions cut at the host's inner split curves), each region cut into panels by
        /// the panel settings: side by side along the face's left-to-right direction (length) or
        /// along its bottom-to-top direction (width). A side split before is replaced; when it had
        /// panel floors, the new regions ask for theirs to be made again.
        /// </summary>
        public static void SplitByFaceProfile(HostSplitM host, HostFaceM face, HostLayoutSplitSettings settings, SplitType splitType, bool containsAnyCreatedPanel, LayoutSplitOptions splitOptions = null)
        {
            var existing = host.HostInfoPersistance.FindHostSide(face.Guid);
            if (existing != null)
            {
                host.RemoveSide(existing, true);
            }

            var vectors = face.FaceVectors;
            var side = new HostSide
            {
                Guid = face.Guid,
                Layer = host.HostModel.Layer,
                SplitBy = splitType,
                SplitBySegments = splitOptions?.SplitBySegments == true,
                AppliedSettings = settings,
                HostSideVectors = new HostSideVectors
                {
                    LRV = new SXYZ(vectors.LeftToRight),
                    BTV = new SXYZ(vectors.BottomToTop),
                    NV = new SXYZ(vectors.Normal)
                }
            };
            host.HostInfoPersistance.HostSides.Add(side);

            var outline = face.ProfileCurves.Select(c => c.GetEndPoint(0)).ToList();
            var regions = new List<List<XYZ>> { outline };
            if (side.SplitBySegments)
            {
                foreach (var curve in host.AdditionalInnerSplitCurves.Where(c => c != null))
                {
                    var plane = face.Face.GetPlane();
                    var point = plane.PointProjectionOnPlane(curve.GetEndPoint(0));
                    var direction = plane.PointProjectionOnPlane(curve.GetEndPoint(1)) - point;
                    if (direction.IsZeroLength())
                    {
                        continue;
                    }
                    regions = regions.SelectMany(r => PolygonUtils.SplitByLine(r, vectors.Normal, point, direction.Normalize())).ToList();
                }
            }

            foreach (var region in regions)
            {
                var mainPanel = new MainPanel
                {
                    GUID = Guid.NewGuid().ToString(),
                    HostSideGUID = side.Guid,
                    AppliedSettings = settings,
                    RecreatePanels = containsAnyCreatedPanel,
                    ProfilePoints = region.Select(p => new SXYZ(p)).ToList()
                };
                side.MainPanels.Add(mainPanel);
                CutRegion(host, side, mainPanel, settings.PanelSplit, null, new List<LayoutCurve>());
            }
        }

        /// <summary>
        /// Cuts the region into panels by the panel settings (the first panel as wide as given,
        /// when given), replacing the panels it had.
        /// </summary>
        internal static void CutRegion(HostSplitM host, HostSide side, MainPanel mainPanel, PanelLayoutSplitSettings panelSplit, double? firstWidth, List<LayoutCurve> previousCurves)
        {
            var region = mainPanel.GetPolygon();
            var direction = LayoutBuilder.GetSplitDirection(side);
            var cuts = LayoutBuilder.GetCuts(PolygonUtils.Min(region, direction), PolygonUtils.Max(region, direction), panelSplit, firstWidth);
            previousCurves.AddRange(mainPanel.SidePanels.SelectMany(p => p.AllPanelLayoutCurves));
            mainPanel.SidePanels = LayoutBuilder.NewPanels(side, mainPanel, PolygonUtils.Strips(region, direction, cuts));
            LayoutBuilder.AssignCurves(host, side, mainPanel, mainPanel.SidePanels, previousCurves);
        }
    }
}
