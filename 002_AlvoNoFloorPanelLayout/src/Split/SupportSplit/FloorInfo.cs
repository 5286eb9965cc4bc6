/*
 * Gathers everything needed to lay out panels on one floor side: the host, side and panel models,
 * stud spacing and offset, shared parameter names, the hole symbol, floor types, cantilever
 * settings and support info. It also gives direction vectors with a fallback. All properties can
 * be set by callers.
 */
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;
using AlvoNo.Geometry.Extensions;
using AlvoNo.SplitExtentions.Models;
using AlvoNo.SplitExtentions.Enums;
using Autodesk.Revit.DB;
using System;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit
{
    internal class FloorInfo
    {
        public HostSplitM HostM { get; set; }
        public HostSide HostSide { get; set; }
        public MainPanel MainSidePanel { get; set; }
        public SidePanel Panel { get; set; }
        public SpacingType StudSpacingType { get; set; }
        public double Spacing { get; set; }
        public double Offset { get; set; }
        public SharedParameterInfo SharedParameterInfo { get; set; }
        public double HeightOffsetFromLevel { get; set; }
        public FamilySymbol HoleSymbol { get; set; }
        public FloorTypeInfo FloorTypeInfo { get; set; }
        public ConcreteCantileverSettings CantileverSettings { get; set; }
        public FloorSupportInfo FloorSupportInfo { get; set; }
        public Boolean SetSpanDirectionByLength { get; set; }

        /// <summary>
        /// Any exception from the side's actual left-right calculation is swallowed, and the vector
        /// stored on the side is returned instead.
        /// </summary>
        public XYZ GetActualLRV(MainPanel mainPanel)
        {
            try
            {
                return HostSide.GetActualLRV(mainPanel);
            }
            catch (Exception)
            {
            }
            return HostSide.HostSideVectors.LRV.GetXYZ();
        }
        /// <summary>
        /// Same fallback as GetActualLRV, applied to the bottom-to-top vector.
        /// </summary>
        public XYZ GetActualBTV(MainPanel mainPanel)
        {
            try
            {
                return HostSide.GetActualBTV(mainPanel);
            }
            catch (Exception)
            {
            }
            return HostSide.HostSideVectors.BTV.GetXYZ();
        }
    }
}
