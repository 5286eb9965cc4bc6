/*
 * Treats two EdgeInfo objects as equal when their Support Guid strings match, and hashes that same
 * string, so hashed sets or Distinct keep one edge per support; a null Support throws.
 */
using System.Collections.Generic;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Comparers
{
    public class EdgeInfoByGUIDEqualityComparer : IEqualityComparer<EdgeInfo>
    {
        public bool Equals(EdgeInfo edgeInfo1, EdgeInfo edgeInfo2)
        {
            return edgeInfo1.Support.Guid == edgeInfo2.Support.Guid;
        }

        public int GetHashCode(EdgeInfo edgeInfo)
        {
            return edgeInfo.Support.Guid.GetHashCode();
        }
    }
}
