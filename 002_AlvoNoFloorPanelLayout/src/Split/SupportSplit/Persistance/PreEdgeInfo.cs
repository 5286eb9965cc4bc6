/*
 * Working form of an edge that holds a live Revit Curve and ties it to a SupportInfo, an edge
 * type, a creation method and a group number. One constructor derives the curve from the support's
 * core center line; the other accepts a ready curve. GetCopy gives an edge whose curve can be
 * changed on its own while the support object stays shared.
 */
using System;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Enums;
using Autodesk.Revit.DB;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance
{
    public class PreEdgeInfo
    {
        public Curve EdgeLine { get; set; }

        /// <summary>
        /// Assigned only in the constructors, both of which reject null, so it is never null after
        /// construction.
        /// </summary>
        public SupportInfo Support { get; private set; }

        public EdgeType EdgeType { get; set; }

        public CreationMethod CreationMethod { get; set; }

        public ulong GroupNumber { get; set; }

        public PreEdgeInfo(SupportInfo supportInfo, EdgeType edgeType,
            CreationMethod creationMethod, ulong groupNumber)
        {
            if (supportInfo is null)
            {
                throw new ArgumentNullException("supportInfo");
            }

            // Cloned so later edits to EdgeLine leave the support's CoreCenterLine unchanged.
            this.EdgeLine = supportInfo.CoreCenterLine.Clone();
            this.Support = supportInfo;
            this.EdgeType = edgeType;
            this.CreationMethod = creationMethod;
            this.GroupNumber = groupNumber;
        }
        
        /// <summary>
        /// Keeps edgeLine as passed, without cloning, so the caller's curve and EdgeLine are the
        /// same object.
        /// </summary>
        public PreEdgeInfo(Curve edgeLine, SupportInfo support, EdgeType purpose, CreationMethod creationMethod,
            ulong groupNumber)
        {
            if (edgeLine is null)
            {
                throw new ArgumentNullException("edgeLine");
            }

            if (support is null)
            {
                throw new ArgumentNullException("support");
            }

            EdgeLine = edgeLine;
            this.Support = support;
            EdgeType = purpose;
            CreationMethod = creationMethod;
            this.GroupNumber = groupNumber;
        }

        /// <summary>
        /// Clones the curve but shares the SupportInfo reference; going through the second
        /// constructor repeats its null checks.
        /// </summary>
        public PreEdgeInfo GetCopy()
        {
            return new PreEdgeInfo(
                this.EdgeLine.Clone(),
                this.Support,
                this.EdgeType,
                this.CreationMethod,
                this.GroupNumber);
        }
    }
}
