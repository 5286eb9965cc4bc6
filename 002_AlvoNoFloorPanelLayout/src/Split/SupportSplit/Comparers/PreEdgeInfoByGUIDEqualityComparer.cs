/*
 * Two PreEdgeInfo objects count as equal when their SupportInfo Guid strings match, with the hash
 * taken from that string, so duplicates per support collapse.
 */
using System.Collections.Generic;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Comparers
{
    public class PreEdgeInfoByGUIDEqualityComparer : IEqualityComparer<PreEdgeInfo>
    {
        public bool Equals(PreEdgeInfo preEdgeInfo1, PreEdgeInfo preEdgeInfo2) =>
            preEdgeInfo1.Support.Guid == preEdgeInfo2.Support.Guid;

        public int GetHashCode(PreEdgeInfo preEdgeInfo) => preEdgeInfo.Support.Guid.GetHashCode();
    }
}
