/*
 * Re-initializes face vectors of a floor host model from the floor's stored boundary supports.
 * Each boundary support edge is rebuilt as a line, kept only if the face has a matching edge
 * curve, and deduplicated. The midpoint of the first line that projects perpendicularly onto a
 * later line becomes the point passed to InitFaceVectorsByNearestProfileCurveToPoint. The selected
 * face is used if there is one, otherwise every top face.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance.Schemas;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.SlabShape;
using AlvoNo.Geometry;
using AlvoNo.Geometry.Extensions;
using AlvoNo.GeometryAnalyzer.HostModel;
using AlvoNo.Utilities;

namespace AlvoNo.FloorPanelLayout.Helpers
{
    public static class HostModelUtils
    {
        public static void RecalculateFaceVectorsBySupports(this HostM hostModel)
        {
            if (hostModel == null)
            {
                throw new ArgumentNullException(nameof(hostModel));
            }

            var floor = hostModel.HostElement as Floor;

            var floorSupportInfo = PersistanceSchema.GetOrInitFromElement(floor);

            var unused = new SlabShapeSplitLineEditor(floor);

            var edgeInfos = floorSupportInfo.EdgeInfos.FindAll(ei =>
                ei.Support != null && ei.Support.TypeOfSupport == SupportType.Boundary);

            // Without boundary supports the faces keep their current vectors.
            if (edgeInfos.IsNullOrEmpty())
                return;

            // A selected face takes priority, and the top faces are then left untouched.
            if (hostModel.SelectedFace != null)
            {
                RecalculateFaceVectorsBySupprots(edgeInfos, hostModel.SelectedFace);
                return;
            }

            foreach (var hostFace in hostModel.TopFaces)
            {
                RecalculateFaceVectorsBySupprots(edgeInfos, hostFace);
            }
        }

        private static void RecalculateFaceVectorsBySupprots(List<EdgeInfo> edgeInfos, HostFaceM face)
        {
            var supportLines = GetRelatedSupportLines(face, edgeInfos);

            XYZ perpendicularPointFromEdge = null;

            if (!supportLines.IsNullOrEmpty())
            {
                // Pairs are tried in list order with j after i, and the first pair whose midpoint
                // projects wins. With lines A, B and C, the pair A-B is tried before A-C, and A-C
                // before B-C.
                for (var i = 0; i < supportLines.Count; i++)
                {
                    var middlePoint = supportLines[i].GetMiddlePointOfCurve();

                    for (var j = i + 1; j < supportLines.Count; j++)
                    {
                        var perpendicularPoint = ProjectionUtils.GetPointProjectedPerpendicular(supportLines[j], middlePoint);
                        if (perpendicularPoint == null)
                            continue;
                        perpendicularPointFromEdge = middlePoint;
                        break;
                    }

                    if (perpendicularPointFromEdge != null)
                        break;
                }

                // If no pair projects, for example when fewer than two lines match this face, the
                // face is left unchanged.
                if (perpendicularPointFromEdge != null)
                {
                    face.InitFaceVectorsByNearestProfileCurveToPoint(perpendicularPointFromEdge);
                }
            }
        }

        private static IList<Line> GetRelatedSupportLines(HostFaceM face, List<EdgeInfo> edgeInfos)
        {
            var lines = new List<Line>();

            foreach (var edgeInfo in edgeInfos)
            {
                if (edgeInfo == null || edgeInfo.Support == null ||
                    edgeInfo.Support.TypeOfSupport != SupportType.Boundary)
                    continue;

                var line = LineUtils.NewLineBound(edgeInfo.StartPoint.GetXYZ(), edgeInfo.EndPoint.GetXYZ());

                // Drops supports that do not lie on an edge of this face, so each face gets only
                // its own support lines.
                if (face.FaceI.FindEdgeCurve(line) == null)
                {
                    continue;
                }

                // A reversed copy of a line already kept also counts as a duplicate, within a
                // tolerance of 0.0001.
                if (lines.Any(k => k.AreEqualInAnyDirection(line, 0.0001)))
                    continue;

                lines.Add(line);
            }

            return lines;
        }
    }
}
