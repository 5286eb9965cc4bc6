using System;
using System.Collections.Generic;
using System.Linq;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.Geometry;
using AlvoNo.GeometryAnalyzer.HostModel;
using AlvoNo.GeometryAnalyzer.Models;
using AlvoNo.SplitExtentions.Enums;
using AlvoNo.SplitExtentions.Persistance;
using AlvoNo.SplitExtentions.Persistance.Providers;
using AlvoNo.SplitExtentions.Persistance.Schemas;
using AlvoNo.SplitExtentions.Selection.SelectionFilters;
using AlvoNo.SplitExtentions.Utilities;
using AlvoNo.SplitExtentions.View;
using Autodesk.Revit.DB;

namespace AlvoNo.SplitExtentions.Models
{
    /// <summary>
    /// The layout model of one host: its faces, its stored layout (sides, regions, panels and
    /// their layout curves) and the operations that split, change and delete it. Changes are made
    /// in the document's open transaction; SaveInfo keeps the layout on the host.
    /// </summary>
    public class HostSplitM
    {
        private const double Tolerance = 1e-6;

        public HostM HostModel { get; private set; }

        public HostInfo HostInfoPersistance { get; private set; }

        /// <summary>
        /// Curves (e.g. of inner supports) regions are also cut at when splitting by segments.
        /// </summary>
        public List<Curve> AdditionalInnerSplitCurves { get; } = new List<Curve>();

        internal DocumentContainer DocH { get; private set; }

        internal LayoutCurvePersistanceSchema CurveSchema { get; private set; }

        /// <summary>
        /// The model of the floor with its stored layout (an empty one when it has none); with a
        /// face info, the face it names is the selected face. Null for no floor.
        /// </summary>
        public static HostSplitM Create(DocumentContainer docH, Floor floor, FaceInfo faceInfo, HostInfoPersistanceSchema infoSchema,
            LayoutCurvePersistanceSchema curveSchema, Transform transform, LayerType layerType, bool AllFacesProvider = false,
            bool showError = false, bool variablesFix = false)
        {
            if (floor == null)
            {
                return null;
            }
            var model = new HostM(floor, layerType);
            if (faceInfo?.Face is PlanarFace picked)
            {
                model.SelectedFace = model.HostAllFaces.FirstOrDefault(f =>
                    f.Face.FaceNormal.IsAlmostEqualTo(picked.FaceNormal, Tolerance) &&
                    Math.Abs((f.Face.Origin - picked.Origin).DotProduct(picked.FaceNormal)) < 1e-4);
            }
            var info = infoSchema.Load(floor) ?? new HostInfo { HostGuid = floor.UniqueId, Layer = layerType, Schema = infoSchema };
            info.AttachDocument(docH.Doc);
            return new HostSplitM { DocH = docH, CurveSchema = curveSchema, HostModel = model, HostInfoPersistance = info };
        }

        /// <summary>
        /// Splits the selected face, else every top face, into a side by the settings.
        /// </summary>
        public void SplitSides(HostLayoutSplitSettings settings, SplitType splitType, LayoutSplitOptions splitOptions)
        {
            var faces = HostModel.SelectedFace != null ? new List<HostFaceM> { HostModel.SelectedFace } : HostModel.TopFaces;
            foreach (var face in faces)
            {
                var existing = HostInfoPersistance.FindHostSide(face);
                HostFaceSplitUtils.SplitByFaceProfile(this, face, settings, splitType, existing?.ContainsAnyCreatedPanel(DocH.Doc) == true, splitOptions);
            }
        }

        /// <summary>
        /// Joins the region borders of different sides (of the given side, when given) that
        /// continue each other on one line into one model line.
        /// </summary>
        public void ConnectSameModelLinesToOneBetweenAllSides(HostSide side = null)
        {
            var uses = HostInfoPersistance.HostSides.SelectMany(s => s.SidePanels.SelectMany(p => p.AllPanelLayoutCurves.Select(c => new { Side = s, Curve = c })))
                .Where(u => u.Curve.IsRegionCurve && u.Curve.UID != null).ToList();
            var joined = true;
            while (joined)
            {
                joined = false;
                foreach (var a in uses)
                {
                    var b = uses.FirstOrDefault(u => u.Side != a.Side && (side == null || u.Side == side || a.Side == side) && u.Curve.UID != a.Curve.UID && Continues(a.Curve.ModelCurveCurve, u.Curve.ModelCurveCurve));
                    if (b == null)
                    {
                        continue;
                    }
                    var line = CurveUtils.ConnectToOneLineByMostDistantPoints(new List<Curve> { a.Curve.ModelCurveCurve, b.Curve.ModelCurveCurve });
                    var kept = DocH.Doc.GetElement(a.Curve.UID);
                    if (kept is CurveElement keptCurve)
                    {
                        keptCurve.SetGeometryCurve(line, false);
                    }
                    else if (kept?.Location is LocationCurve keptLocation)
                    {
                        keptLocation.Curve = line;
                    }
                    var removed = b.Curve.UID;
                    foreach (var use in uses.Where(u => u.Curve.UID == removed))
                    {
                        use.Curve.UID = a.Curve.UID;
                    }
                    foreach (var use in uses.Where(u => u.Curve.UID == a.Curve.UID))
                    {
                        use.Curve.StoredCurve = new AlvoNo.ElementUtils.StorageClasses.SerializableCurveGeneral { SerializedCurve = AlvoNo.ElementUtils.StorageClasses.SerializableCurveFactory.Create(line) };
                    }
                    var element = DocH.Doc.GetElement(removed);
                    if (element != null)
                    {
                        DocH.Doc.Delete(element.Id);
                    }
                    joined = true;
                    break;
                }
            }
        }

        public bool DeleteLayoutFromMainPanel(MainPanel mainPanel)
        {
            var side = HostInfoPersistance.FindHostSide(mainPanel.HostSideGUID);
            if (side == null)
            {
                return false;
            }
            var curves = mainPanel.SidePanels.SelectMany(p => p.AllPanelLayoutCurves).ToList();
            mainPanel.SidePanels.ForEach(p => DeleteCreatedFloor(p));
            side.MainPanels.Remove(mainPanel);
            if (side.MainPanels.Count == 0)
            {
                HostInfoPersistance.HostSides.Remove(side);
            }
            LayoutBuilder.DeleteUnused(this, curves);
            Save();
            return true;
        }

        public bool DeleteLayoutFromSide(HostSide side)
        {
            if (!HostInfoPersistance.HostSides.Contains(side))
            {
                return false;
            }
            RemoveSide(side, true);
            Save();
            return true;
        }

        /// <summary>
        /// Deletes the layout (its curves and stored data) of the whole host; the panel floors made stay.
        /// </summary>
        public bool DeleteLayoutWithoutPanelsOnly()
        {
            foreach (var side in HostInfoPersistance.HostSides.ToList())
            {
                RemoveSide(side, false);
            }
            Save();
            return true;
        }

        /// <summary>
        /// Deletes the layout curves and the panel floors of every side (before the host is split anew).
        /// </summary>
        public void DeleteLayout(bool isWallHandAndHandler)
        {
            foreach (var side in HostInfoPersistance.HostSides.ToList())
            {
                RemoveSide(side, true);
            }
        }

        /// <summary>
        /// Deletes the floors made for the host's panels; true when any was deleted.
        /// </summary>
        public bool DeleteCreatedPanels()
        {
            var deleted = HostInfoPersistance.HostSides.SelectMany(s => s.SidePanels).Select(DeleteCreatedFloor).ToList().Any(d => d);
            if (deleted)
            {
                Save();
            }
            return deleted;
        }

        /// <summary>
        /// Deletes the floors made for the panels of the side of the panel floor the user picks.
        /// </summary>
        public static bool DeleteSideCreatedPanelsBySelectedPanel(DocumentContainer docH, HostInfoPersistanceSchema infoSchema, LayoutCurvePersistanceSchema curveSchema, BuiltInCategory category)
        {
            var picked = docH.Doc.GetElementFromSelectionOrPrompt(new HasSidePanelPersistance(category),
                Ac.Mui.Localization.GetString("messageSelectFloorSidePanel", "Please select floor side panel"));
            if (picked == null)
            {
                return false;
            }
            var info = infoSchema.GetAll(docH.Doc).FirstOrDefault(i => i.HostSides.Any(s => s.SidePanels.Any(p => p.CreatedElementGUID == picked.UniqueId)));
            var host = Create(docH, info == null ? null : docH.Doc.GetElement(info.HostGuid) as Floor, null, infoSchema, curveSchema, Transform.Identity, info?.Layer ?? LayerType.Shell);
            var side = host?.HostInfoPersistance.HostSides.FirstOrDefault(s => s.SidePanels.Any(p => p.CreatedElementGUID == picked.UniqueId));
            if (side == null)
            {
                return false;
            }
            side.SidePanels.ForEach(p => host.DeleteCreatedFloor(p));
            host.Save();
            return true;
        }

        /// <summary>
        /// Matches the stored sides with the host's faces as they are now: a side whose face is
        /// gone takes a face of the same normal no other side has. Each mapped face takes its
        /// side's directions.
        /// </summary>
        public void MapSidesWithFaces()
        {
            foreach (var side in HostInfoPersistance.HostSides.Where(s => HostModel.HostAllFaces.All(f => f.Guid != s.Guid)).ToList())
            {
                var normal = side.HostSideVectors.NV.GetXYZ();
                var face = HostModel.HostAllFaces.FirstOrDefault(f => f.Face.FaceNormal.IsAlmostEqualTo(normal, Tolerance) && HostInfoPersistance.FindHostSide(f.Guid) == null);
                if (face == null)
                {
                    continue;
                }
                side.Guid = face.Guid;
                foreach (var mainPanel in side.MainPanels)
                {
                    mainPanel.HostSideGUID = face.Guid;
                    mainPanel.SidePanels.ForEach(p => p.HostSideGUID = face.Guid);
                }
            }
            HostInfoPersistance.HostSides.ForEach(s => HostModel.HostAllFaces.Find(f => f.Guid == s.Guid)?.InitFaceVectorsByLeftToRight(s.GetActualLRV()));
        }

        public void TryToMapSidesWithFaces()
        {
            try
            {
                MapSidesWithFaces();
            }
            catch
            {
            }
        }

        public int GetSidesDoNotMapWithFacesCount()
        {
            return HostInfoPersistance.HostSides.Count(s => HostModel.HostAllFaces.All(f => f.Guid != s.Guid));
        }

        /// <summary>
        /// Splits the side anew by the settings along the directions it was split with; its
        /// panel floors are deleted and its regions ask for them to be made again.
        /// </summary>
        public bool ModifySplit(HostSide side, HostLayoutSplitSettings settings, LayoutSplitOptions splitOptions)
        {
            var face = HostModel.HostAllFaces.Find(f => f.Guid == side.Guid);
            if (face == null)
            {
                return false;
            }
            face.InitFaceVectorsByLeftToRight(side.GetActualLRV());
            var options = splitOptions ?? new LayoutSplitOptions();
            options.SplitBySegments = side.SplitBySegments;
            HostFaceSplitUtils.SplitByFaceProfile(this, face, settings ?? side.AppliedSettings, side.SplitBy, side.ContainsAnyCreatedPanel(DocH.Doc), options);
            return true;
        }

        /// <summary>
        /// Asks for the region's panel settings in the panel split window and cuts the region anew
        /// by them; false when the window is cancelled.
        /// </summary>
        public bool ModifySplitForMainPanel(PanelWindowVisibility visibility, MainPanel mainPanel, PanelLayoutSplitSettingsProvider provider, LayoutSplitOptions splitOptions)
        {
            var panelSplit = PanelSplitSettingWindow.ShowForMainPanel(DocH, mainPanel.AppliedSettings?.PanelSplit ?? provider.Provide(), visibility);
            return panelSplit != null && RecutMainPanel(mainPanel, panelSplit, null);
        }

        /// <summary>
        /// Cuts one panel into panels: in its middle, by the spacing, by an array of spacings
        /// centred on its middle (with or without a middle cut), or one spacing from both ends.
        /// </summary>
        public bool SplitPanelToPanels(HostLayoutSplitSettings settings, SidePanel panel, SplitBy splitBy, LayoutSplitOptions splitOptions = null)
        {
            var side = HostInfoPersistance.FindHostSide(panel.HostSideGUID);
            var direction = LayoutBuilder.GetSplitDirection(side);
            var points = panel.Points();
            var min = PolygonUtils.Min(points, direction);
            var max = PolygonUtils.Max(points, direction);
            var middle = (min + max) / 2;
            var width = settings.PanelSplit.GetPanelWidth();
            var cuts = new List<double>();
            switch (splitBy)
            {
                case SplitBy.Middle:
                    cuts.Add(middle);
                    break;
                case SplitBy.MaximalSpacing:
                    for (var x = min + width; x < max - 1e-4; x += width)
                    {
                        cuts.Add(x);
                    }
                    break;
                case SplitBy.ArrayFromMiddle:
                    for (var d = width / 2; middle + d < max - 1e-4; d += width)
                    {
                        cuts.Add(middle - d);
                        cuts.Add(middle + d);
                    }
                    break;
                case SplitBy.MiddleAndArray:
                    cuts.Add(middle);
                    for (var d = width; middle + d < max - 1e-4; d += width)
                    {
                        cuts.Add(middle - d);
                        cuts.Add(middle + d);
                    }
                    break;
                case SplitBy.FromBothEnds:
                    if (min + width < max - width - 1e-4)
                    {
                        cuts.Add(min + width);
                        cuts.Add(max - width);
                    }
                    break;
            }
            return ReplacePanel(side, panel, cuts.Where(c => c > min + 1e-4 && c < max - 1e-4).OrderBy(c => c).ToList());
        }

        /// <summary>
        /// Cuts the panel between the two curves every spacing, starting at the first curve.
        /// </summary>
        public bool SplitPanelByFirstToSecond(LayoutCurve first, LayoutCurve second, HostLayoutSplitSettings settings, SidePanel panel, LayoutSplitOptions splitOptions = null)
        {
            return SplitPanelFromCurve(first, second, settings.PanelSplit.GetPanelWidth(), panel);
        }

        /// <summary>
        /// Cuts the panel between the two curves every offset, starting at the first curve.
        /// </summary>
        public bool SplitPanelByFirstToSecondWithOffset(LayoutCurve first, LayoutCurve second, double offset, HostLayoutSplitSettings settings, SidePanel panel, LayoutSplitOptions splitOptions = null)
        {
            return SplitPanelFromCurve(first, second, offset, panel);
        }

        /// <summary>
        /// Cuts the region of the layout curve anew so that a cut passes through the start of the
        /// element's location line (for Centers, halfway between the two elements' starts).
        /// </summary>
        public bool AlignSplits(LayoutCurve layoutCurve, Element element1, Element element2, LayoutSplitOptions splitOptions)
        {
            var mainPanel = HostInfoPersistance.FindMainPanel(layoutCurve.MainPanelGuids.FirstOrDefault());
            var side = mainPanel == null ? null : HostInfoPersistance.FindHostSide(mainPanel.HostSideGUID);
            var start1 = (element1?.Location as LocationCurve)?.Curve.GetEndPoint(0);
            if (side == null || start1 == null)
            {
                return false;
            }
            var target = start1;
            var start2 = (element2?.Location as LocationCurve)?.Curve.GetEndPoint(0);
            if (start2 != null)
            {
                target = (start1 + start2) / 2;
            }
            var direction = LayoutBuilder.GetSplitDirection(side);
            var min = PolygonUtils.Min(mainPanel.GetPolygon(), direction);
            var panelSplit = mainPanel.AppliedSettings?.PanelSplit ?? new PanelLayoutSplitSettings();
            var width = panelSplit.GetPanelWidth();
            var first = ((target.DotProduct(direction) - min) % width + width) % width;
            return RecutMainPanel(mainPanel, panelSplit, first < 1e-4 ? width : first);
        }

        /// <summary>
        /// Joins the two panels the cut lies between into one panel.
        /// </summary>
        public bool JoinPanelsByEdge(LayoutCurve layoutCurve)
        {
            var side = HostInfoPersistance.HostSides.FirstOrDefault(s => s.SidePanels.Count(p => p.AllPanelLayoutCurves.Any(c => c.UID == layoutCurve.UID)) == 2);
            if (side == null)
            {
                return false;
            }
            var panels = side.SidePanels.Where(p => p.AllPanelLayoutCurves.Any(c => c.UID == layoutCurve.UID)).ToList();
            var mainPanel = side.MainPanels.First(m => m.SidePanels.Contains(panels[0]));
            if (!mainPanel.SidePanels.Contains(panels[1]))
            {
                return JoinPanelsOfTwoRegions(side, mainPanel, panels[0], panels[1]);
            }
            var direction = LayoutBuilder.GetSplitDirection(side);
            var points = panels.SelectMany(p => p.Points()).ToList();
            var region = mainPanel.GetPolygon();
            var joined = PolygonUtils.Clip(PolygonUtils.Clip(region, direction, PolygonUtils.Min(points, direction), true), direction, PolygonUtils.Max(points, direction), false);
            var hadFloors = panels.Select(DeleteCreatedFloor).ToList().Any(d => d);
            var index = panels.Min(p => mainPanel.SidePanels.IndexOf(p));
            var previous = panels.SelectMany(p => p.AllPanelLayoutCurves).ToList();
            panels.ForEach(p => mainPanel.SidePanels.Remove(p));
            var newPanels = LayoutBuilder.NewPanels(side, mainPanel, new[] { joined });
            mainPanel.SidePanels.InsertRange(index, newPanels);
            LayoutBuilder.AssignCurves(this, side, mainPanel, newPanels, previous);
            mainPanel.RecreatePanels |= hadFloors;
            return true;
        }

        /// <summary>
        /// Joins two panels on both sides of a region border (e.g. an inner support): their regions
        /// become one region and the two panels one panel.
        /// </summary>
        private bool JoinPanelsOfTwoRegions(HostSide side, MainPanel first, SidePanel firstPanel, SidePanel secondPanel)
        {
            var second = side.MainPanels.First(m => m.SidePanels.Contains(secondPanel));
            var joinedPanel = PolygonUtils.JoinAlongEdge(firstPanel.Points(), secondPanel.Points());
            var joinedRegion = PolygonUtils.JoinAlongEdge(first.GetPolygon(), second.GetPolygon());
            if (joinedPanel == null || joinedRegion == null)
            {
                return false;
            }
            var hadFloors = new[] { firstPanel, secondPanel }.Select(DeleteCreatedFloor).ToList().Any(d => d);
            var previous = firstPanel.AllPanelLayoutCurves.Concat(secondPanel.AllPanelLayoutCurves).ToList();
            first.ProfilePoints = joinedRegion.Select(p => new AlvoNo.Revit.Extentions.Serialization.XYZ(p)).ToList();
            var newPanels = LayoutBuilder.NewPanels(side, first, new[] { joinedPanel });
            var direction = LayoutBuilder.GetSplitDirection(side);
            var others = first.SidePanels.Concat(second.SidePanels).Where(p => p != firstPanel && p != secondPanel).ToList();
            others.ForEach(p => p.MainPanelGUID = first.GUID);
            first.SidePanels = others.Concat(newPanels).OrderBy(p => PolygonUtils.Min(p.Points(), direction)).ToList();
            side.MainPanels.Remove(second);
            LayoutBuilder.AssignCurves(this, side, first, newPanels, previous);
            first.RecreatePanels |= hadFloors;
            return true;
        }

        /// <summary>
        /// Removes the side with its layout curves (and its panel floors, when asked).
        /// </summary>
        internal void RemoveSide(HostSide side, bool deleteCreatedPanels)
        {
            var curves = side.SidePanels.SelectMany(p => p.AllPanelLayoutCurves).ToList();
            if (deleteCreatedPanels)
            {
                side.SidePanels.ForEach(p => DeleteCreatedFloor(p));
            }
            HostInfoPersistance.HostSides.Remove(side);
            LayoutBuilder.DeleteUnused(this, curves);
        }

        /// <summary>
        /// Cuts the region anew by the panel settings (the first panel as wide as given, when
        /// given); its panel floors are deleted and asked for again.
        /// </summary>
        internal bool RecutMainPanel(MainPanel mainPanel, PanelLayoutSplitSettings panelSplit, double? firstWidth)
        {
            var side = HostInfoPersistance.FindHostSide(mainPanel.HostSideGUID);
            if (side == null)
            {
                return false;
            }
            var hadFloors = mainPanel.SidePanels.Select(DeleteCreatedFloor).ToList().Any(d => d);
            if (mainPanel.AppliedSettings != null)
            {
                mainPanel.AppliedSettings.PanelSplit = panelSplit;
            }
            HostFaceSplitUtils.CutRegion(this, side, mainPanel, panelSplit, firstWidth, new List<LayoutCurve>());
            mainPanel.RecreatePanels |= hadFloors;
            return true;
        }

        internal void Save()
        {
            HostInfoPersistance.SaveInfo(DocH.Doc, HostModel.HostElement.UniqueId, HostModel.Layer, CurveSchema);
        }

        /// <summary>
        /// Deletes the floor made for the panel; true when there was one.
        /// </summary>
        internal bool DeleteCreatedFloor(SidePanel panel)
        {
            var floor = string.IsNullOrEmpty(panel.CreatedElementGUID) ? null : DocH.Doc.GetElement(panel.CreatedElementGUID);
            panel.CreatedElementGUID = null;
            if (floor == null)
            {
                return false;
            }
            DocH.Doc.Delete(floor.Id);
            return true;
        }

        private bool SplitPanelFromCurve(LayoutCurve first, LayoutCurve second, double step, SidePanel panel)
        {
            var side = HostInfoPersistance.FindHostSide(panel.HostSideGUID);
            if (side == null || step <= 1e-4)
            {
                return false;
            }
            var direction = LayoutBuilder.GetSplitDirection(side);
            var from = first.ModelCurveCurve.GetMiddlePointOfCurve().DotProduct(direction);
            var to = second.ModelCurveCurve.GetMiddlePointOfCurve().DotProduct(direction);
            var sign = to >= from ? 1 : -1;
            var cuts = new List<double>();
            for (var x = from + sign * step; sign * (to - x) > 1e-4; x += sign * step)
            {
                cuts.Add(x);
            }
            return ReplacePanel(side, panel, cuts.OrderBy(c => c).ToList());
        }

        private bool ReplacePanel(HostSide side, SidePanel panel, List<double> cuts)
        {
            var mainPanel = side?.MainPanels.FirstOrDefault(m => m.SidePanels.Contains(panel));
            if (mainPanel == null || cuts.Count == 0)
            {
                return false;
            }
            var direction = LayoutBuilder.GetSplitDirection(side);
            var hadFloor = DeleteCreatedFloor(panel);
            var index = mainPanel.SidePanels.IndexOf(panel);
            mainPanel.SidePanels.RemoveAt(index);
            var newPanels = LayoutBuilder.NewPanels(side, mainPanel, PolygonUtils.Strips(panel.Points(), direction, cuts));
            mainPanel.SidePanels.InsertRange(index, newPanels);
            LayoutBuilder.AssignCurves(this, side, mainPanel, newPanels, panel.AllPanelLayoutCurves);
            mainPanel.RecreatePanels |= hadFloor;
            return true;
        }

        private static bool Continues(Curve a, Curve b)
        {
            if (a == null || b == null || !a.AreParallel(b, Tolerance))
            {
                return false;
            }
            var touching = a.GetEndPoints().Any(p => b.GetEndPoints().Any(q => q.EqualsXYZ(p)));
            return touching && CurveUtils.ConnectToOneLineByMostDistantPoints(new List<Curve> { a, b }) != null;
        }
    }
}
