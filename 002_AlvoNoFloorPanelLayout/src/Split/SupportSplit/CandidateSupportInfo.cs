/*
 * Wraps support infos as candidates tagged with a creation method and a group number, either built
 * from plain support infos or rebuilt from stored edge infos.
 */
using System;
using AlvoNo.ElementExtentions;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Enums;
using System.Collections.Generic;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit
{
    public class CandidateSupportInfo
    {
        public SupportInfo SupportInfo{ get; private set; }
        public CreationMethod CreationMethod { get; set; }
        public ulong GroupNumber { get; set; }

        /// <summary>
        /// A null support info throws ArgumentNullException; creation method and group number stay
        /// settable afterward.
        /// </summary>
        public CandidateSupportInfo(SupportInfo supportInfo, CreationMethod creationMethod, ulong groupNumber)
        {
            if (supportInfo == null) 
            {
                throw new ArgumentNullException("supportInfo");
            }
            SupportInfo = supportInfo;
            CreationMethod = creationMethod;
            GroupNumber = groupNumber;
        }
    }

    public static class CandidateSupportInfoManager
    {
        /// <summary>
        /// Every input gets one candidate that shares the same creation method and group number, in
        /// input order.
        /// </summary>
        public static IList<CandidateSupportInfo> GetConvertedFromSupportInfos(IList<SupportInfo> supportInfos, CreationMethod creationMethod, ulong groupNumber)
        {
            var supportCandidates = new List<CandidateSupportInfo>();
            foreach (var sInfo in supportInfos)
            {
                var sCandidate = new CandidateSupportInfo(sInfo, creationMethod, groupNumber);
                supportCandidates.Add(sCandidate);
            }

            return supportCandidates;
        }

        /// <summary>
        /// Rebuilds candidates from edge infos, with one candidate per distinct support Guid.
        /// </summary>
        public static IList<CandidateSupportInfo> GetFromEdgeInfos(Autodesk.Revit.DB.Document doc, IList<EdgeInfo> edgeInfos)
        {
            var supportCandidates = new List<CandidateSupportInfo>();
            var supportIds = new List<string>();

            foreach (var eInfo in edgeInfos)
            {
                // The first edge seen for a Guid decides the candidate's creation method and group
                // number. For example, edges A(g1, group 1), B(g2, group 2) and C(g1, group 3)
                // give two candidates, g1 with group 1 and g2 with group 2.
                if (!supportIds.Contains(eInfo.Support.Guid))
                {
                    // The element is resolved from the document by the stored Guid string and
                    // wrapped with the stored support type.
                    var sCandidate = new CandidateSupportInfo(new SupportInfo(doc.GetElement(eInfo.Support.Guid), eInfo.Support.TypeOfSupport),
                                                              eInfo.CreationMethod, eInfo.GroupNumber);
                    supportCandidates.Add(sCandidate);
                    supportIds.Add(eInfo.Support.Guid);
                }
            }

            return supportCandidates;
        }
    }
}
