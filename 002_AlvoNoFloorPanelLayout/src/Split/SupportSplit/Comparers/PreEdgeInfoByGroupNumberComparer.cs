/*
 * Orders PreEdgeInfo objects by ascending unsigned GroupNumber, so group 0 sorts first; a null
 * argument throws.
 */
using System.Collections.Generic;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Comparers
{
    public class PreEdgeInfoByGroupNumberComparer : IComparer<PreEdgeInfo>
    {
        public int Compare(PreEdgeInfo x, PreEdgeInfo y)
        {
            return x.GroupNumber.CompareTo(y.GroupNumber);
        }
    }
}
