/*
 * Turns a Revit floor's candidate supports into split and link lines for panel layout.
 * GetSplitLinesFromCandidateInfos flattens the candidates to Z=0 and walks them in runs of equal
 * group number, carrying the accumulated result from each run into the next. AddTwo pairs are
 * joined at a corner; other runs are extended, cut where they cross each other and trimmed against
 * the floor faces. Trimming cuts lines at straight face edges, keeps the pieces that lie over a
 * face and projects them onto it, so results are flattened again before the next run. Many methods
 * replace EdgeLine on the PreEdgeInfo objects they are given instead of copying them.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

using AlvoNo.ElementUtils;
using AlvoNo.Geometry;
using AlvoNo.Geometry.Comparers;
using AlvoNo.Utilities;
using AlvoNo.FloorPanelLayout.Helpers;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Comparers;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Enums;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;

#endregion

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit;

/// <summary>
/// Holds no state. Each method that needs floor geometry extracts the faces again through
/// FloorFaceExtractor.
/// </summary>
public class PreEdgeInfoManager
{
    /// <summary>
    /// Fixed extension tolerance, in model length units, used for AddMany candidates and inner
    /// supports. AddOne candidates use 1.0 instead.
    /// </summary>
    private const double Gap = 2.0;

    /// <summary>
    /// Builds the final split lines run by run. Each run sees the accumulated lines from earlier
    /// runs as edges to extend to and cut against. The order of the input groups therefore affects
    /// the result.
    /// </summary>
    public static IList<PreEdgeInfo> GetSplitLinesFromCandidateInfos(Floor floor, IList<CandidateSupportInfo> infos)
    {
        var result = new List<PreEdgeInfo>();

        if (infos == null)
        {
            throw new ArgumentNullException("supportInfos");
        }

        // GetInfoGroups reads infos[0], so empty input must return here.
        if (infos.Count == 0)
        {
            return result;
        }

        // Groups are runs of consecutive entries with equal GroupNumber, taken in input order.
        var infoGroups = GetInfoGroups(GetSplitLinesFromCandidateInfoAndProjected(infos));
        var group0Infos = new List<PreEdgeInfo>();
        foreach (var infoGroup in infoGroups)
        {
            if (infoGroup[0].CreationMethod == CreationMethod.AddTwo)
            {
                // An AddTwo run is handled only when it has exactly two entries. Any other size is
                // skipped and leaves the accumulated lines unchanged.
                if (infoGroup.Count == 2)
                {
                    // Earlier runs were projected onto faces, so they are put back on Z=0 before
                    // the plan-view intersection work.
                    group0Infos.ForEach(i => i.EdgeLine = i.EdgeLine.GetHorizontalLineZ0());
                    group0Infos = GetRecalculatedByAddTwoMethod(floor, infoGroup, group0Infos);
                }
            }
            else
            {
                // Covers every run whose first entry is not AddTwo. The accumulated lines go
                // through extension and splitting again together with the new run.
                var infosToAdd = new List<PreEdgeInfo>();
                group0Infos.ForEach(i => i.EdgeLine = i.EdgeLine.GetHorizontalLineZ0());
                infosToAdd.AddRange(group0Infos);
                infosToAdd.AddRange(infoGroup);
                group0Infos = GetRecalculatedByAddOneAndAddManyMethods(floor, infosToAdd);
            }
        }

        // The accumulated list from the last run is the answer. result is only returned for empty
        // input.
        return group0Infos;
    }


    /// <summary>
    /// Pipeline order matters. Lines are first extended to the edges and supports they meet, then
    /// cut at their mutual crossings, then cut and clipped by each face, and finally ordered by
    /// group number.
    /// </summary>
    private static List<PreEdgeInfo> GetRecalculatedByAddOneAndAddManyMethods(Floor floor, IList<PreEdgeInfo> infos)
    {
        List<PreEdgeInfo> extendedInfos = GetWithModifiedCurveByAddOneAndAddManyMethods(floor, infos);
        extendedInfos = GetSplittedByIntersectingSupports(floor, extendedInfos);
        extendedInfos = GetSplittedAndTrimmedByFaces(floor, extendedInfos);
        extendedInfos.Sort(new PreEdgeInfoByGroupNumberComparer());
        return extendedInfos;
    }

    /// <summary>
    /// Joins the two lines of an AddTwo run at their corner and appends them to the earlier lines.
    /// The whole set is then trimmed against the faces again.
    /// </summary>
    private static List<PreEdgeInfo> GetRecalculatedByAddTwoMethod(Floor floor, IList<PreEdgeInfo> infosToConnect, IList<PreEdgeInfo> precedingInfos)
    {
        var result = new List<PreEdgeInfo>();
        // If the pair does not meet in one point, this list is empty and the pair is left out of
        // the result.
        List<PreEdgeInfo> withCornerConnection = GetWithCornerConnection(floor, infosToConnect, precedingInfos);
        result.AddRange(precedingInfos);
        result.AddRange(withCornerConnection);
        result = GetSplittedAndTrimmedByFaces(floor, result);

        return result;
    }

    /// <summary>
    /// Extends both lines without limit across the edges and earlier lines. Each is then cut at
    /// their common point, keeping the piece that still contains the original midpoint. Both infos
    /// are changed in place.
    /// </summary>
    private static List<PreEdgeInfo> GetWithCornerConnection(Floor floor, 
                                                   IList<PreEdgeInfo> infosToConnect, 
                                                   IList<PreEdgeInfo> precedingInfos)
    {
        var infos = new List<PreEdgeInfo>();
        PreEdgeInfo firstInfo = infosToConnect[0];
        PreEdgeInfo secondInfo = infosToConnect[1];
        XYZ firstInfoStartPoint = CurveUtils.GetEndPoint(firstInfo.EdgeLine, 0);
        XYZ firstInfoEndPoint = CurveUtils.GetEndPoint(firstInfo.EdgeLine, 1);

        XYZ secondInfoStartPoint = CurveUtils.GetEndPoint(secondInfo.EdgeLine, 0);
        XYZ secondInfoEndPoint = CurveUtils.GetEndPoint(secondInfo.EdgeLine, 1);

        // An Infinity gap makes the extension take the last crossing on each side in the
        // comparer's order.
        var extendedFirstLine = GetWithExtendedLocationByEdgesAndSupports(floor, firstInfo, precedingInfos, new EdgeGap { SizeType = GapSizeType.Infinity });
        var extendedSecondLine = GetWithExtendedLocationByEdgesAndSupports(floor, secondInfo, precedingInfos, new EdgeGap { SizeType = GapSizeType.Infinity });

        IntersectionResultArray intersectionResultArray = null;

        var setOperationResult = extendedFirstLine.Intersect(extendedSecondLine, out intersectionResultArray);

        // Only a single crossing point defines a corner. Parallel or overlapping lines return no
        // infos.
        if (setOperationResult == SetComparisonResult.Overlap && intersectionResultArray != null && intersectionResultArray.Size == 1)
        {
            var connectionPoint = intersectionResultArray[0].XYZPoint;

            // Splits the extended first line into the parts before and after the connection point.
            var line1Part1 = LineUtils.NewLineBound(CurveUtils.GetEndPoint(extendedFirstLine, 0), connectionPoint);
            var line1Part2 = LineUtils.NewLineBound(connectionPoint, CurveUtils.GetEndPoint(extendedFirstLine, 1));

            // A part that misses the original midpoint lies on the wrong side of the corner and is
            // discarded.
            if (!line1Part1.IsPointOnCurve(firstInfo.EdgeLine.GetMiddlePointOfCurve()))
            {
                line1Part1 = null;
            }

            if (!line1Part2.IsPointOnCurve(firstInfo.EdgeLine.GetMiddlePointOfCurve()))
            {
                line1Part2 = null;
            }


            if (line1Part1 == null)
            {
                firstInfo.EdgeLine = line1Part2;
            }
            else
            {
                if (line1Part2 == null)
                {
                    firstInfo.EdgeLine = line1Part1;
                }
                else if (line1Part1.Length.IsMoreOrEqual(line1Part2.Length))
                {
                    firstInfo.EdgeLine = line1Part1;
                }
                else
                {
                    firstInfo.EdgeLine = line1Part2;
                }
            }

            // Same selection as for the first line, applied to the second line.
            var line2Part1 = LineUtils.NewLineBound(CurveUtils.GetEndPoint(extendedSecondLine, 0), connectionPoint);
            var line2Part2 = LineUtils.NewLineBound(connectionPoint, CurveUtils.GetEndPoint(extendedSecondLine, 1));

            if (!line2Part1.IsPointOnCurve(secondInfo.EdgeLine.GetMiddlePointOfCurve()))
            {
                line2Part1 = null;
            }

            if (!line2Part2.IsPointOnCurve(secondInfo.EdgeLine.GetMiddlePointOfCurve()))
            {
                line2Part2 = null;
            }


            if (line2Part1 == null)
            {
                secondInfo.EdgeLine = line2Part2;
            }
            else
            {
                if (line2Part2 == null)
                {
                    secondInfo.EdgeLine = line2Part1;
                }
                else if (line2Part1.Length.IsMoreOrEqual(line2Part2.Length))
                {
                    secondInfo.EdgeLine = line2Part1;
                }
                else
                {
                    secondInfo.EdgeLine = line2Part2;
                }
            }

            infos.Add(firstInfo);
            infos.Add(secondInfo);
        }

        return infos;
    }

    /// <summary>
    /// Precondition: infos is non-empty. Entries are not reordered. For example, group numbers
    /// 1,1,2,1 give three groups, [1,1], [2] and [1].
    /// </summary>
    private static List<List<PreEdgeInfo>> GetInfoGroups(List<PreEdgeInfo> infos)
    {
        var result = new List<List<PreEdgeInfo>>();

        var sorted = infos.OrderBy(i => i.GroupNumber);

        PreEdgeInfo previousInfo = infos[0];
        var infosInGroup = new List<PreEdgeInfo> { previousInfo };
        result.Add(infosInGroup);
        for (int i = 1; i < infos.Count; i++)
        {
            PreEdgeInfo currentInfo = infos[i];

            if (previousInfo.GroupNumber == currentInfo.GroupNumber)
            {
                infosInGroup.Add(currentInfo);
            }
            else
            {
                infosInGroup = new List<PreEdgeInfo> { currentInfo };
                result.Add(infosInGroup);
            }

            previousInfo = currentInfo;
        }

        return result;
    }

    /// <summary>
    /// Получить ссылки для опорных линий на основе описаний опорных линий.
    /// </summary>
    /// <param name="floor">Floor.</param>
    /// <param name="splitLines">Линии деления.</param>
    /// <param name="candidateSupportInfos">Описания опорных линий.</param>
    /// <returns>Коллекция ссылок на опорные линии.</returns>
    public static List<PreEdgeInfo> GetLinkedSupports(Floor floor,
                                                      IList<Curve> splitLines,
                                                      IList<CandidateSupportInfo> candidateSupportInfos)
    {
        // Produces Link infos for straight floor edges that run along a candidate support. Each
        // edge is cut at the split lines and projected back onto its face.
        var result = new List<PreEdgeInfo>();

        var faceExtractor = new FloorFaceExtractor(floor);
        var faces = faceExtractor.Extract();

        foreach (PlanarFace face in faces)
        {
            var edges = face.GetEdgesAsCurves();
            foreach (Curve edge in edges)
            {
                // Arcs and other non-line edges are never linked.
                if (edge is Line)
                {
                    var edgeOnLevelZero = edge.GetHorizontalLineZ0();
                    // The unbounded copy lets support endpoints be projected onto the edge's full
                    // line, even beyond the edge's ends.
                    Curve edgeOnLevelZeroUnbounded = edge.GetHorizontalLineZ0();
                    edgeOnLevelZeroUnbounded.MakeUnbound();

                    CandidateSupportInfo linkedInfo = null;
                    // The first matching candidate wins. Later ones are not checked for this edge.
                    foreach (var candidateSupportInfo in candidateSupportInfos)
                    {
                        Curve lineOfCandidateSupportInfo = candidateSupportInfo.SupportInfo.LocationLine.GetHorizontalLineZ0();
                        // Only candidates parallel to the edge within a tolerance of 0.01 are
                        // considered.
                        if (edgeOnLevelZero.AreParallel(lineOfCandidateSupportInfo, 0.01))
                        {
                            XYZ startPoint = CurveUtils.GetEndPoint(lineOfCandidateSupportInfo, 0);
                            XYZ endPoint = CurveUtils.GetEndPoint(lineOfCandidateSupportInfo, 1);

                            XYZ startPointProjected =
                                edgeOnLevelZeroUnbounded.GetPointProjectedPerpendicular(startPoint);
                            XYZ endPointProjected =
                                edgeOnLevelZeroUnbounded.GetPointProjectedPerpendicular(endPoint);

                            Line lineProjected = LineUtils.NewLineBound(startPointProjected, endPointProjected);

                            IntersectionResultArray intersectionResultArray = null;
                            // Requires the support's shadow on the edge line to touch the bounded
                            // edge, so the support actually runs alongside it.
                            if (edgeOnLevelZero.Intersect(lineProjected, out intersectionResultArray) !=
                                SetComparisonResult.Disjoint)
                            {
                                // The support's start point must lie within half the support width
                                // of the edge line. For example, width 0.5 allows at most 0.25.
                                if (startPoint.GetDistance(startPointProjected).IsLessOrEqual(candidateSupportInfo.SupportInfo.Support.Width / 2))
                                {
                                    linkedInfo = candidateSupportInfo;
                                    break;
                                }
                            }
                        }
                    }

                    if (linkedInfo != null)
                    {
                        // Each piece between split-line crossings becomes its own Link info.
                        List<Curve> splittedBySplitLines = SplitLineUtils.GetSplittedByIntersectingLines(edgeOnLevelZero, splitLines);

                        foreach (var splitLine in splittedBySplitLines)
                        {
                            // The pieces are on Z=0, so their endpoints are projected onto the
                            // face to get back to the floor surface.
                            var startSplittedLineProjected =
                                ProjectionUtils.GetPointProjected(face, CurveUtils.GetEndPoint(splitLine, 0));
                            var endSplittedLineProjected =
                                ProjectionUtils.GetPointProjected(face, CurveUtils.GetEndPoint(splitLine, 1));

                            var splittedLineProjected = LineUtils.NewLineBound(startSplittedLineProjected,
                                                                               endSplittedLineProjected);


                            // The new SupportInfo keeps the candidate's original LocationLine but
                            // uses the projected piece as its line.
                            var preEdgeInfo = new PreEdgeInfo(new SupportInfo(linkedInfo.SupportInfo.Support,
                                                                              splittedLineProjected,
                                                                              linkedInfo.SupportInfo.LocationLine),
                                                              EdgeType.Link,
                                                              linkedInfo.CreationMethod,
                                                              linkedInfo.GroupNumber);

                            result.Add(preEdgeInfo);
                        }
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Moves each info onto the plane of the first face that every one of its distinct curve points
    /// projects onto. The input infos are changed in place.
    /// </summary>
    internal static List<PreEdgeInfo> ProjectToFaces(Floor floor,
                                                     IList<PreEdgeInfo> preEdgeInfosOfSplitLines)
    {
        var result = new List<PreEdgeInfo>();

        var faceExtractor = new FloorFaceExtractor(floor);
        var faces = faceExtractor.Extract();

        foreach (var preEdgeInfo in preEdgeInfosOfSplitLines)
        {
            var curvePoints = preEdgeInfo.EdgeLine.GetCurvePointsAll().GetDistinctPoints();
            Face face = faces.Find(ff => curvePoints.All(p => ProjectionUtils.GetPointProjected(ff, p) != null));

            // Infos with no such face, or whose projection returns null, are left out of the
            // result.
            if (face != null)
            {
                Curve curveProjected = preEdgeInfo.EdgeLine.CurveProjectionOnPlane(face.GetPlane());

                if (curveProjected != null)
                {
                    preEdgeInfo.EdgeLine = curveProjected;
                    result.Add(preEdgeInfo);
                }
            }
        }

        return result;
    }


    /// <summary>
    /// Runs the per-face trim for every face on the same input list. One support can therefore
    /// produce pieces for several faces.
    /// </summary>
    public static List<PreEdgeInfo> GetSplittedAndTrimmedByFaces(Floor floor,
                                                                 IList<PreEdgeInfo> infos)
    {
        var extendediInfos = new List<PreEdgeInfo>();

        var faceExtractor = new FloorFaceExtractor(floor);
        var faces = faceExtractor.Extract();


        foreach (var face in faces)
        {
            extendediInfos.AddRange(GetSplittedAndTrimmedByFace(floor.Document, face, infos));
        }

        return extendediInfos;
    }

    private static List<PreEdgeInfo> GetSplittedAndTrimmedByFace(Document doc,
                                                                 PlanarFace face,
                                                                 IList<PreEdgeInfo> infos)
    {
        var result = new List<PreEdgeInfo>();

        // A deferred query: the face's straight edges are fetched and flattened again each time it
        // is enumerated.
        IEnumerable<Curve> edges = face.GetEdgesAsCurves().Where(e => e is Line)
                                                          .Select(l => l.GetHorizontalLineZ0());


        var trimmedLines = new List<PreEdgeInfo>();

        var localIntersectionPoints = new List<Tuple<PreEdgeInfo, XYZ>>();

        var comparer = new XYZEqualityComparer();

        foreach (PreEdgeInfo preEdgeInfo in infos)
        {

            var line = preEdgeInfo.EdgeLine;

            // Ordering points along the line's own direction lets consecutive points form adjacent
            // pieces.
            var pointOrderComparer = new XYZ_ByDirectionComparer(line.GetVectorOfCurve(), false);

            var startPoint = CurveUtils.GetEndPoint(line, 0);
            var endPoint = CurveUtils.GetEndPoint(line, 1);

            var intersectionPoints = new List<XYZ>();
            foreach (Curve edge in edges)
            {
                IntersectionResultArray intersectionResultArray = null;

                var setOperationResult = edge.Intersect(preEdgeInfo.EdgeLine, out intersectionResultArray);

                // Only single-point crossings cut the line. An edge lying along the line gives no
                // cut point.
                if (setOperationResult == SetComparisonResult.Overlap && intersectionResultArray != null &&
                    intersectionResultArray.Size == 1)
                {
                    var intersectionPoint = intersectionResultArray[0].XYZPoint;

                    if (!intersectionPoints.Contains(intersectionPoint, comparer))
                    {
                        intersectionPoints.Add(intersectionPoint);
                    }

                    if (!localIntersectionPoints.Exists(ip => ip.Item2.EqualsXYZ(intersectionPoint)))
                    {
                        localIntersectionPoints.Add(new Tuple<PreEdgeInfo, XYZ>(preEdgeInfo, intersectionPoint));
                    }
                }
            }

            // The cut points plus both endpoints, without duplicates. For example, a line from x=0
            // to x=10 crossed at x=3 and x=7 gives pieces 0–3, 3–7 and 7–10.
            List<XYZ> allPoints = new List<XYZ>();
            allPoints.AddRange(intersectionPoints);

            if (!allPoints.Contains(startPoint, comparer))
            {
                allPoints.Add(startPoint);
            }

            if (!allPoints.Contains(endPoint, comparer))
            {
                allPoints.Add(endPoint);
            }

            allPoints.Sort(pointOrderComparer);


            var start = allPoints[0];
            for (int i = 1; i < allPoints.Count; i++)
            {
                var end = allPoints[i];

                // Each piece gets its own copy, so pieces of one info can be edited separately.
                var part = preEdgeInfo.GetCopy();
                part.EdgeLine = LineUtils.NewLineBound(start, end);

                trimmedLines.Add(part);
                start = end;
            }
        }

        var innerLines = new List<PreEdgeInfo>();

        foreach (var trimmedLine in trimmedLines)
        {
            // A piece is tested by its midpoint only, which works because pieces never cross a
            // face edge inside themselves.
            var middlePoint = trimmedLine.EdgeLine.GetMiddlePointOfCurve();

            // A vertical unbounded line through the midpoint hits the planar face once only when
            // the midpoint lies over the face.
            var lineUnbounded = LineUtils.NewLineUnbound(middlePoint, XYZ.BasisZ);

            IntersectionResultArray intersectionResultArray = null;

            var setOperationResult = ((Face)face).Intersect(lineUnbounded, out intersectionResultArray);

            // Pieces whose midpoint sits on a face edge (tolerance 0.001) run along the boundary
            // and are dropped.
            if (setOperationResult == SetComparisonResult.Overlap && intersectionResultArray != null &&
                intersectionResultArray.Size == 1 && !edges.Any(e => e.IsOnCurve(middlePoint, 0.001)))
            {
                innerLines.Add(trimmedLine);
            }
        }

        foreach (PreEdgeInfo info in innerLines)
        {
            // Endpoint projection onto the face lifts the flat piece onto the floor surface.
            XYZ trimmedRightStartProjected = ProjectionUtils.GetPointProjected(face, CurveUtils.GetEndPoint(info.EdgeLine, 0));
            XYZ trimmedRightEndProjected = ProjectionUtils.GetPointProjected(face, CurveUtils.GetEndPoint(info.EdgeLine, 1));

            var edgeLine = LineUtils.NewLineBound(trimmedRightStartProjected, trimmedRightEndProjected);

            // Pieces already produced from another support at the same position (tolerance 0.0001)
            // are not added twice. Kept pieces are marked as Split.
            if (!result.Exists(k => k.EdgeLine.IsCurvesEqual(edgeLine, 0.0001)))
            {
                info.EdgeLine = edgeLine;
                info.EdgeType = EdgeType.Split;
                result.Add(info);
            }
        }

        return result;
    }

    /// <summary>
    /// Compares two paths by the distinct edge lines they visit, not by their points. Any
    /// exception, such as both lists being null, leaves the result false.
    /// </summary>
    private static bool PathsContainSameCurves(IList<Tuple<PreEdgeInfo, XYZ>> paths1, IList<Tuple<PreEdgeInfo, XYZ>> paths2)
    {
        var result = false;

        try
        {

            if (paths1?.Count == paths2?.Count)
            {
                var localPaths1 = paths1.Select(x => x.Item1.EdgeLine).ToList();
                var localPaths2 = paths2.Select(x => x.Item1.EdgeLine).ToList();

                localPaths1 = localPaths1.RemoveDuplicates();
                localPaths2 = localPaths2.RemoveDuplicates();

                result = localPaths1.AreEqual(localPaths2);
            }
        }

        catch
        {
            //ignored
        }

        return result;
    }

    /// <summary>
    /// Depth-first search for chains of lines that connect end to end, starting from startingPoint.
    /// Every branch returns its own path.
    /// </summary>
    private static List<IList<Tuple<PreEdgeInfo, XYZ>>> GetPaths(Tuple<PreEdgeInfo, XYZ> startingPoint, 
                                                                 ref List<Tuple<PreEdgeInfo, XYZ>> startingPoints,
                                                                 IList<PreEdgeInfo> infos, 
                                                                 IList<Tuple<PreEdgeInfo, XYZ>> path)
    {
        var result = new List<IList<Tuple<PreEdgeInfo, XYZ>>>();

        // When every line is used up, only paths with more than one step are kept.
        if (infos.Count == 0)
        {
            if (path.Count > 1)
            {
                result.Add(path);
            }

            return result;
        }

        var childPaths = new List<Tuple<Tuple<PreEdgeInfo, XYZ>, List<PreEdgeInfo>>>();

        foreach (PreEdgeInfo info in infos)
        {
            XYZ startPoint = CurveUtils.GetEndPoint(info.EdgeLine, 0);
            XYZ endPoint = CurveUtils.GetEndPoint(info.EdgeLine, 1);

            Tuple<PreEdgeInfo, XYZ> connectedPoint = null;

            // A line connects if either endpoint matches the current point. Its other endpoint
            // becomes the next point of the chain.
            if (startingPoint.Item2.EqualsXYZ(startPoint))
            {
                connectedPoint = new Tuple<PreEdgeInfo, XYZ>(info, endPoint);
            }
            else
            {
                if (startingPoint.Item2.EqualsXYZ(endPoint))
                {
                    connectedPoint = new Tuple<PreEdgeInfo, XYZ>(info, startPoint);
                }
            }

            if (connectedPoint != null)
            {
                // Removing a reached point from the shared startingPoints list stops the caller
                // from starting another search there.
                int index = startingPoints.FindIndex(p => p.Item2.EqualsXYZ(connectedPoint.Item2));

                if (index >= 0)
                {
                    startingPoints.RemoveAt(index);
                }


                // Each branch gets its own list of remaining lines, so lines used in one branch
                // stay available to its siblings.
                var localInfos = new List<PreEdgeInfo>(infos);
                var localPointIndex = localInfos.FindIndex(s =>
                                                               CurveUtils.GetEndPoint(s.EdgeLine, 0).EqualsXYZ(startPoint) &&
                                                               CurveUtils.GetEndPoint(s.EdgeLine, 1).EqualsXYZ(endPoint));
                localInfos.RemoveAt(localPointIndex);

                var childPath = new Tuple<Tuple<PreEdgeInfo, XYZ>, List<PreEdgeInfo>>(connectedPoint,
                                                                                      localInfos);
                childPaths.Add(childPath);
            }
        }

        // Each connected line is followed recursively on a copy of the path that includes the new
        // step.
        if (childPaths.Count > 0)
        {
            foreach (Tuple<Tuple<PreEdgeInfo, XYZ>, List<PreEdgeInfo>> childPath in childPaths)
            {
                var infoCurrentPath = new List<Tuple<PreEdgeInfo, XYZ>>(path);
                infoCurrentPath.Add(childPath.Item1);
                List<IList<Tuple<PreEdgeInfo, XYZ>>> childPathResult = GetPaths(childPath.Item1, 
                    ref startingPoints,
                    childPath.Item2, infoCurrentPath);
                result.AddRange(childPathResult);
            }
        }
        else
        {
            // At a dead end the path so far is returned as it is, even with a single step.
            result.Add(path);
        }

        return result;
    }

    /// <summary>
    /// Деление линий, которые пересекают другие линии
    /// по точке пересечения.
    /// </summary>
    private static List<PreEdgeInfo> GetSplittedByIntersectingSupports(Floor floor,
                                                                       List<PreEdgeInfo> preEdgeInfos)
    {
        // Splits only at interior crossings. A line that merely ends on another is not split. For
        // example, A from (0,0) to (10,0) and B from (5,-5) to (5,5) both split at (5,0) into two
        // pieces each.
        var result = new List<PreEdgeInfo>();

        var intersectedLines = new List<Tuple<PreEdgeInfo, List<XYZ>>>();

        foreach (var preEdgeInfo in preEdgeInfos)
        {

            var infoAndIntersectionPoints = new Tuple<PreEdgeInfo, List<XYZ>>(preEdgeInfo, new List<XYZ>());
            intersectedLines.Add(infoAndIntersectionPoints);
        }

        // Each unordered pair is intersected once, and the point is recorded for both lines where
        // it is interior.
        for (int i = 0; i < intersectedLines.Count; i++)
        {
            var lineOneInfo = intersectedLines[i];

            var startLineOnePoint = CurveUtils.GetEndPoint(lineOneInfo.Item1.EdgeLine, 0);
            var endLineOnePoint = CurveUtils.GetEndPoint(lineOneInfo.Item1.EdgeLine, 1);

            for (int j = i + 1; j < intersectedLines.Count; j++)
            {
                var lineTwoInfo = intersectedLines[j];

                var startLineTwoPoint = CurveUtils.GetEndPoint(lineTwoInfo.Item1.EdgeLine, 0);
                var endLineTwoPoint = CurveUtils.GetEndPoint(lineTwoInfo.Item1.EdgeLine, 1);

                IntersectionResultArray intersectionResultArray = null;

                var setOperationResult = lineOneInfo.Item1.EdgeLine.Intersect(lineTwoInfo.Item1.EdgeLine, out intersectionResultArray);

                if (setOperationResult == SetComparisonResult.Overlap && intersectionResultArray != null &&
                    intersectionResultArray.Size == 1)
                {
                    var intersectionPoint = intersectionResultArray[0].XYZPoint;

                    // A crossing equal to one of the line's own endpoints needs no cut, and it
                    // would make a zero-length piece.
                    if (!intersectionPoint.EqualsXYZ(startLineOnePoint) && !intersectionPoint.EqualsXYZ(endLineOnePoint))
                    {
                        if (!lineOneInfo.Item2.Any(p => p.EqualsXYZ(intersectionPoint)))
                        {
                            lineOneInfo.Item2.Add(intersectionPoint);
                        }
                    }
                    if (!intersectionPoint.EqualsXYZ(startLineTwoPoint) && !intersectionPoint.EqualsXYZ(endLineTwoPoint))
                    {
                        if (!lineTwoInfo.Item2.Any(p => p.EqualsXYZ(intersectionPoint)))
                        {
                            lineTwoInfo.Item2.Add(intersectionPoint);
                        }
                    }
                }
            }
        }

        foreach (var infoAndIntersectionPoints in intersectedLines)
        {
            var info = infoAndIntersectionPoints.Item1;
            var intersectionPoints = infoAndIntersectionPoints.Item2;

            // Each piece becomes a copy of the original info with its own line.
            var localLines = GetLineSplitedByPoints(info.EdgeLine, intersectionPoints);

            foreach (Curve localLine in localLines)
            {
                PreEdgeInfo preEdgeInfo = info.GetCopy();
                preEdgeInfo.EdgeLine = localLine;
                result.Add(preEdgeInfo);
            }
        }

        return result;
    }

    /// <summary>
    /// Adds the line's endpoints to points, so the caller's list is changed. Points are expected to
    /// be interior and distinct.
    /// </summary>
    private static List<Curve> GetLineSplitedByPoints(Curve line, List<XYZ> points)
    {
        var result = new List<Curve>();

        // No cut points means the original curve is returned unchanged.
        if (points.Count == 0)
        {
            result.Add(line);
            return result;
        }

        var pointOrderComparer = new XYZ_ByDirectionComparer(line.GetVectorOfCurve(), false);

        points.AddRange(line.GetEndPoints());
        points.Sort(pointOrderComparer);

        var start = points[0];
        for (int i = 1; i < points.Count; i++)
        {
            var end = points[i];
            result.Add(LineUtils.NewLineBound(start, end));
            start = end;
        }

        return result;
    }

    private static List<PreEdgeInfo> GetWithModifiedCurveByAddOneAndAddManyMethods(Floor floor, 
                                                                                   IList<PreEdgeInfo> preEdgeInfos)
    {
        var result = new List<PreEdgeInfo>();

        // Lines are replaced in place while later entries still use the same list as edges. Lines
        // extended earlier therefore affect later extensions, and order matters.
        for (int i = 0; i < preEdgeInfos.Count; i++)
        {
            PreEdgeInfo preEdgeInfo = preEdgeInfos[i];

            switch (preEdgeInfo.CreationMethod)
            {
                case CreationMethod.AddOne:
                {
                    // AddOne lines snap to the first crossing only within 1.0 of their end.
                    var gap = new EdgeGap { SizeType = GapSizeType.Fixed, Size = 1.0 };
                    preEdgeInfo.EdgeLine = GetWithExtendedLocationByEdgesAndSupports(floor, preEdgeInfo, preEdgeInfos, gap);
                    result.Add(preEdgeInfo);
                    break;
                }

                // AddTwo lines are passed through unchanged.
                case CreationMethod.AddTwo:
                {
                    result.Add(preEdgeInfo);
                    break;
                }

                case CreationMethod.AddMany:
                {
                    // AddMany lines use the larger Gap tolerance.
                    var gap = new EdgeGap { SizeType = GapSizeType.Fixed, Size = Gap };
                    preEdgeInfo.EdgeLine = GetWithExtendedLocationByEdgesAndSupports(floor, preEdgeInfo, preEdgeInfos, gap);

                    result.Add(preEdgeInfo);
                    break;
                }
            }
        }

        // Infos whose CreationMethod is none of the three cases are left out.
        return result;
    }

    /// <summary>
    /// Computes a new curve for one info from the crossings of its extended line with the other
    /// lines and the flattened straight face edges. Left means nearer the start, right means nearer
    /// the end.
    /// </summary>
    private static Curve GetWithExtendedLocationByEdgesAndSupports(Floor floor, 
                                                                   PreEdgeInfo preEdgeInfo, 
                                                                   IList<PreEdgeInfo> preEdgeInfos,
                                                                   EdgeGap gap)
    {
        Curve result = null;

        Curve preEdgeLine = preEdgeInfo.EdgeLine;

        var preEdgeLineStartPoint = CurveUtils.GetEndPoint(preEdgeLine, 0);
        var preEdgeLineEndPoint = CurveUtils.GetEndPoint(preEdgeLine, 1);

        // Lengthens by 2 at each end. Lines then become unbounded so crossings at any distance
        // count, while arcs stay bounded.
        Curve extendedPreEdgeLine = preEdgeLine.LenthenCurve(2, 2);

        if (preEdgeLine is Line)
        {
            extendedPreEdgeLine.MakeUnbound();
        }



        var intersectionLinesLeft = new List<IntersectionLine>();
        var intersectionLinesRight = new List<IntersectionLine>();

        var edges = new List<Curve>();

        edges.AddRange(preEdgeInfos.Select(i => i.EdgeLine));
        var faceExtractor = new FloorFaceExtractor(floor);
        faceExtractor.Extract().ForEach(f =>
                                            {
                                                edges.AddRange(f.GetEdgesAsCurves()
                                                                    .Where(c => c is Line)
                                                                    .Select(c =>
                                                                                { return (c as Line).GetHorizontalLineZ0(); }));

                                            });

        // Other infos and face edges can share the same line, so duplicates are removed before
        // intersecting.
        edges = edges.RemoveDuplicates();

        foreach (Curve edge in edges)
        {
            // The info's own line would overlap itself everywhere, so it is skipped.
            if (!preEdgeLine.IsCurvesEqual(edge, 0.0001))
            {
                IntersectionResultArray intersectionResultArray = null;

                var setOperationResult = extendedPreEdgeLine.Intersect(edge, out intersectionResultArray);

                if (setOperationResult == SetComparisonResult.Overlap && intersectionResultArray != null &&
                    intersectionResultArray.Size == 1)
                {
                    var intersectionPoint = intersectionResultArray[0].XYZPoint;

                    var distanceToStart = preEdgeLineStartPoint.GetDistance(intersectionPoint);
                    var distanceToEnd = preEdgeLineEndPoint.GetDistance(intersectionPoint);

                    var intersectionLine = new IntersectionLine(edge, intersectionPoint);


                    // Each crossing belongs to the side whose original endpoint is closer. For a
                    // line from (0,0) to (10,0), a crossing at (-1,0) is left and one at (12,0) is
                    // right.
                    if (distanceToStart < distanceToEnd)
                    {
                        intersectionLinesLeft.Add(intersectionLine);
                    }
                    else
                    {
                        intersectionLinesRight.Add(intersectionLine);
                    }
                }
            }
        }

        // Left crossings are ordered along the reversed direction and right crossings along the
        // forward direction, so First and Last are the two extremes on each side.
        var comparerLeft = new XYZ_ByDirectionComparer(preEdgeLine.GetVectorOfCurve().Negate(), false);

        intersectionLinesLeft = intersectionLinesLeft.OrderBy(e => e.IntersectionPoint, comparerLeft).ToList();




        var comparerRight = new XYZ_ByDirectionComparer(preEdgeLine.GetVectorOfCurve(), false);

        intersectionLinesRight = intersectionLinesRight.OrderBy(e => e.IntersectionPoint, comparerRight).ToList();


        if (intersectionLinesLeft.Count > 0 || intersectionLinesRight.Count > 0)
        {
            XYZ leftEnd = null;
            XYZ rightEnd = null;

            if (intersectionLinesLeft.Count > 0)
            {
                // With a single crossing on a side, that crossing becomes the end whatever the gap
                // is.
                if (intersectionLinesLeft.Count == 1)
                {
                    leftEnd = intersectionLinesLeft.Last().IntersectionPoint;
                }
                else
                {
                    if (gap.SizeType == GapSizeType.Infinity)
                    {
                        leftEnd = intersectionLinesLeft.Last().IntersectionPoint;
                    }
                    else
                    {
                        // Fixed gap: if the first crossing is within gap.Size of the start, it is
                        // used. For example, with gap 2.0 a crossing 1.5 away is taken.
                        var first = intersectionLinesLeft.First().IntersectionPoint;

                        if (first.GetDistance(preEdgeLineStartPoint).IsLessOrEqual(gap.Size))
                        {
                            leftEnd = first;
                        }
                        else
                        {
                            // A first crossing lying on the original segment is an inner cut, so
                            // the next crossing in order is used instead.
                            if (preEdgeInfo.EdgeLine.IsOnCurve(first, 0.001))
                            {
                                leftEnd = intersectionLinesLeft[1].IntersectionPoint;
                            }
                            else
                            {
                                leftEnd = first;
                            }
                        }
                    }
                }
            }
            else
            {
                // No left crossing keeps the original start point.
                leftEnd = preEdgeLineStartPoint;
            }

            if (intersectionLinesRight.Count > 0)
            {
                if (intersectionLinesRight.Count == 1)
                {
                    rightEnd = intersectionLinesRight.Last().IntersectionPoint;
                }
                else
                {
                    if (gap.SizeType == GapSizeType.Infinity)
                    {
                        rightEnd = intersectionLinesRight.Last().IntersectionPoint;
                    }
                    else
                    {



                        var first = intersectionLinesRight.First().IntersectionPoint;

                        // Same rule as the left side, measured from the original end point.
                        if (first.GetDistance(preEdgeLineEndPoint).IsLessOrEqual(gap.Size))
                        {
                            rightEnd = first;
                        }
                        else
                        {
                            if (preEdgeInfo.EdgeLine.IsOnCurve(first, 0.001))
                            {
                                rightEnd = intersectionLinesRight[1].IntersectionPoint;
                            }
                            else
                            {
                                rightEnd = first;
                            }
                        }
                    }
                }
            }
            else
            {
                // No right crossing keeps the original end point.
                rightEnd = preEdgeLineEndPoint;
            }



            // Arcs are rebuilt through the new ends and the old midpoint so they keep their bulge
            // side.
            if (preEdgeLine is Arc)
            {
                result = CurveUtils.NewArc(leftEnd, rightEnd, preEdgeLine.GetMiddlePointOfCurve());
            }
            else
            {
                result = LineUtils.NewLineBound(leftEnd, rightEnd);
            }
        }
        else
        {
            // With no crossing on either side, the original curve is returned.
            result = preEdgeLine;
        }


        return result;
    }

    /// <summary>
    /// Wraps each candidate as an Undefined info with its group and creation method, flattened to
    /// Z=0.
    /// </summary>
    internal static List<PreEdgeInfo> GetSplitLinesFromCandidateInfoAndProjected(IList<CandidateSupportInfo> infos)
    {
        var preEdgeInfo = new List<PreEdgeInfo>();

        foreach (var info in infos)
        {
            var p = new PreEdgeInfo(info.SupportInfo, EdgeType.Undefined, info.CreationMethod, info.GroupNumber);

            p.EdgeLine = p.EdgeLine.GetHorizontalLineZ0();
            preEdgeInfo.Add(p);
        }

        return preEdgeInfo;
    }

    /// <summary>
    /// Builds Inner infos with no creation method, all sharing one group number, flattened to Z=0.
    /// </summary>
    public static List<PreEdgeInfo> GetInitialSplitLinesForInnerSupportInfo(IList<SupportInfo> infos, ulong groupNumber)
    {
        var result = new List<PreEdgeInfo>();

        foreach (SupportInfo info in infos)
        {
            PreEdgeInfo preEdgeInfo = new PreEdgeInfo(info, EdgeType.Inner, CreationMethod.Undefined, groupNumber);

            preEdgeInfo.EdgeLine = preEdgeInfo.EdgeLine.GetHorizontalLineZ0();

            result.Add(preEdgeInfo);
        }

        return result;
    }

    internal static IList<PreEdgeInfo> GetInitialSplitLinesForInnerSupportInfoByExisting(IList<SupportInfo> supportInfos, 
                                                                                         List<InnerSupportInfo> innerSupports)
    {
        var result = new List<PreEdgeInfo>();

        foreach (var info in supportInfos)
        {
            // The group number comes from the first InnerSupportInfo containing a support with the
            // same Guid. It falls back to 0 when none matches.
            var innerInfo = innerSupports.Find(isi => isi.Supports.Any(x => x.Guid == info.Guid));

            PreEdgeInfo preEdgeInfo = new PreEdgeInfo(info, EdgeType.Inner, CreationMethod.Undefined, innerInfo?.GroupNumber??0);

            preEdgeInfo.EdgeLine = preEdgeInfo.EdgeLine.GetHorizontalLineZ0();

            result.Add(preEdgeInfo);
        }

        return result;
    }

    /// <summary>
    /// Extends each inner candidate against the given infos and the face edges using Gap. It then
    /// projects the candidates onto faces and orders them by group number.
    /// </summary>
    public static IList<PreEdgeInfo> GetInnerWithExtendedLocationByEdgesAndSupports(Floor floor,
                                                                                    IList<PreEdgeInfo> candidateSupports,
                                                                                    IList<PreEdgeInfo> preEdgeInfos)
    {
        var edges = new List<Curve>();

        if (!CollectionUtils.IsNullOrEmpty(preEdgeInfos))
        {
            edges.AddRange(preEdgeInfos.Select(i => i.EdgeLine));
        }

        var faceExtractor = new FloorFaceExtractor(floor);
        faceExtractor.Extract().ForEach(f =>
                                            {
                                                edges.AddRange(f.GetEdgesAsCurves()
                                                                    .Where(c => c is Line)
                                                                    .Select(c =>
                                                                                { return (c as Line).GetHorizontalLineZ0(); }));

                                            });

        int supportsCount = candidateSupports.Count;
        for (int i = 0; i < supportsCount; i++)
        {
            PreEdgeInfo preEdgeInfo = candidateSupports[i];

            var gap = new EdgeGap { SizeType = GapSizeType.Fixed, Size = Gap };
            // Candidate lines are replaced in place. The candidates are not part of preEdgeInfos,
            // so extending one does not affect the others.
            candidateSupports[i].EdgeLine = GetWithExtendedLocationByEdgesAndSupports(floor, preEdgeInfo, preEdgeInfos, gap);
        }

        // Candidates that fit on no face are left out of the result.
        candidateSupports = ProjectToFaces(floor, candidateSupports);

        candidateSupports = candidateSupports.OrderBy(i => i, new PreEdgeInfoByGroupNumberComparer()).ToList();

        return candidateSupports;
    }

    /// <summary>
    /// Moves line endpoints to the height of the first face's origin and rebuilds each curve as a
    /// bound line. Arcs become straight chords, and the infos are changed in place.
    /// </summary>
    private static List<PreEdgeInfo> GetProjectedToFloor(Floor floor, IList<PreEdgeInfo> infos)
    {
        var result = new List<PreEdgeInfo>();
        var faceExtractor = new FloorFaceExtractor(floor);

        var faces = faceExtractor.Extract();
        // Only the first extracted face sets the height, so this assumes a floor of one level.
        var face = faces[0];

        foreach (var info in infos)
        {
            var start = CurveUtils.GetEndPoint(info.EdgeLine, 0);
            var end = CurveUtils.GetEndPoint(info.EdgeLine, 1);

            var startNew = start.GetPointWithZ(face.Origin.Z);
            var endNew = end.GetPointWithZ(face.Origin.Z);

            info.EdgeLine = LineUtils.NewLineBound(startNew, endNew);
            result.Add(info);
        }

        return result;
    }
}
