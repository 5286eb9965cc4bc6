/*
 * Orders EdgeInfo objects by ascending GroupNumber, an unsigned long, so group 0 sorts first; null
 * arguments throw.
 */
using System.Collections.Generic;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Comparers
{
    public class EdgeInfoByGroupNumberComparer : IComparer<EdgeInfo>
    {
        public int Compare(EdgeInfo x, EdgeInfo y)
        {
            return x.GroupNumber.CompareTo(y.GroupNumber);
        }
    }
}
