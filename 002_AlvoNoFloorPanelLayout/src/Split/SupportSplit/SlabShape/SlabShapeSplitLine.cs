/*
 * Pairs a crease with the support it belongs to; both must be non-null, and neither can be
 * replaced from outside after construction.
 */
using Autodesk.Revit.DB;
using System;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.SlabShape
{
    public class SlabShapeSplitLine
    {
        public CreaseInfo CreaseInfo { get; private set; }
        /// <summary>
        /// Typed as Persistance.Support, distinct from the SupportInfo objects produced by
        /// selection.
        /// </summary>
        public Persistance.Support Support { get; private set; }

        public SlabShapeSplitLine(CreaseInfo creaseInfo, Persistance.Support supportInfo)
        {
            if(creaseInfo == null)
            {
                throw new ArgumentNullException(nameof(creaseInfo));
            }

            if(supportInfo == null)
            {
                throw new ArgumentNullException(nameof(supportInfo));
            }

            this.CreaseInfo = creaseInfo;
            this.Support = supportInfo;
        }

    }
}
