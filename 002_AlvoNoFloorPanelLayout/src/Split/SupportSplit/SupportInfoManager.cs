/*
 * Builds SupportInfo wrappers from Revit elements and searches for chains of supports whose core
 * center lines meet end to end. GetPaths walks recursively from an endpoint and extends the path
 * with each remaining support that touches the current point. It shares the starting-point list by
 * ref, so far ends that have been reached are removed for every branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;
using AlvoNo.Geometry;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit
{
    public static class SupportInfoManager
    {
        private const double Gap = 2.0;

        /// <summary>
        /// Duplicates are found by UniqueId among the wrappers already built, so the first
        /// occurrence wins; a null list throws.
        /// </summary>
        public static IList<SupportInfo> GetFromElements(IList<Element> elements, SupportType supportType)
        {
            List<SupportInfo> supportInfos = new List<SupportInfo>();

            if (elements == null)
            {
                throw new ArgumentNullException("elements");
            }

            foreach (Element element in elements)
            {
                if (supportInfos.Any(x => x.Guid == element.UniqueId))
                {
                    continue;
                }

                supportInfos.Add(new SupportInfo(element, supportType));
            }

            return supportInfos;
        }

        /// <summary>
        /// startingPoint holds a support and the free endpoint reached so far; supportInfos are the
        /// supports not yet on this path.
        /// </summary>
        private static List<IList<Tuple<SupportInfo, XYZ>>> GetPaths(Tuple<SupportInfo, XYZ> startingPoint, ref List<Tuple<SupportInfo, XYZ>> startingPoints, IList<SupportInfo> supportInfos, IList<Tuple<SupportInfo, XYZ>> path)
        {
            List<IList<Tuple<SupportInfo, XYZ>>> resultPaths = new List<IList<Tuple<SupportInfo, XYZ>>>();

            // When every support has been used, the path is kept only if it has more than one
            // entry.
            if (supportInfos.Count == 0)
            {
                if (path.Count > 1)
                {
                    resultPaths.Add(path);
                }

                return resultPaths;
            }

            List<Tuple<Tuple<SupportInfo, XYZ>, List<SupportInfo>>> connectedPairs = new List<Tuple<Tuple<SupportInfo, XYZ>, List<SupportInfo>>>();
            foreach (SupportInfo si in supportInfos)
            {
                XYZ startPoint = CurveUtils.GetEndPoint(si.CoreCenterLine, 0);
                XYZ endPoint = CurveUtils.GetEndPoint(si.CoreCenterLine, 1);
                Tuple<SupportInfo, XYZ> connectedPoint = null;
                // A support connects when either of its ends matches the current point, and the
                // path continues from its opposite end. For example, from (1,0), a support running
                // from (1,0) to (1,1) gives the next point (1,1).
                if (startingPoint.Item2.EqualsXYZ(startPoint))
                {
                    connectedPoint = new Tuple<SupportInfo, XYZ>(si, endPoint);

                }
                else if (startingPoint.Item2.EqualsXYZ(endPoint))
                {
                    connectedPoint = new Tuple<SupportInfo, XYZ>(si, startPoint);
                }

                if (connectedPoint != null)
                {
                    // The far end is removed from startingPoints so the chain is not searched
                    // again from that end, and the removal carries over to sibling branches.
                    int index = startingPoints.FindIndex(p => p.Item2.EqualsXYZ(connectedPoint.Item2));
                    if (index >= 0)
                    {
                        startingPoints.RemoveAt(index);
                    }

                    // Each branch gets its own copy of the remaining supports, minus the matched
                    // one found by both endpoints.
                    List<SupportInfo> instances = new List<SupportInfo>(supportInfos);
                    int removedIndex = instances.FindIndex(s => CurveUtils.GetEndPoint(s.CoreCenterLine, 0).EqualsXYZ(startPoint) && CurveUtils.GetEndPoint(s.CoreCenterLine, 1).EqualsXYZ(endPoint));
                    instances.RemoveAt(removedIndex);

                    Tuple<Tuple<SupportInfo, XYZ>, List<SupportInfo>> pair = new Tuple<Tuple<SupportInfo, XYZ>, List<SupportInfo>>(connectedPoint, instances);
                    connectedPairs.Add(pair);
                }
            }

            if (connectedPairs.Count > 0)
            {
                foreach (Tuple<Tuple<SupportInfo, XYZ>, List<SupportInfo>> pair in connectedPairs)
                {
                    List<Tuple<SupportInfo, XYZ>> newPath = new List<Tuple<SupportInfo, XYZ>>(path);
                    newPath.Add(pair.Item1);

                    var innerResultPaths = GetPaths(pair.Item1, ref startingPoints, pair.Item2, newPath);
                    resultPaths.AddRange(innerResultPaths);
                }
            }
            else
            {
                // A dead end keeps the path as it is, without the length check.
                resultPaths.Add(path);
            }

            return resultPaths;
        }
    }
}
