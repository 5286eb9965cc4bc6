/*
 * Returns the next edge group number for a floor's support info. It is 1 when there are no edge
 * infos, otherwise the last edge info's group number plus one, going by list order rather than the
 * largest number.
 */
using System;
using System.Linq;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;

namespace AlvoNo.FloorPanelLayout.Helpers
{
    public static class FloorSupportInfoManager
    {
        public static ulong GetNextGroupNumber(FloorSupportInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            if (info.EdgeInfos.Count == 0)
            {
                return 1;
            }

            return info.EdgeInfos.Last().GroupNumber + 1;
        }
    }
}
