/*
 * Describes concrete cantilever dimensions: an extended cantilever pairs a type with a set of six
 * default dimensions, and the settings object holds one such set for each of four categories.
 */
using System;
using AlvoNo.ElementUtils;

namespace AlvoNo.FloorPanelLayout.Split
{
    public class ConcreteCantileverExtended:ConcreteCantilever
    {
        public Enums.ConcreteCantileverType Type { get; set; }
        public ConcreteCantileverInfo DeffaultInfo { get; set; }

        /// <summary>
        /// Only the reference to DeffaultInfo is copied, so the source and the copy share one info
        /// object and edits through either show in both; DeffaultInfo.GetCopy gives a separate one.
        /// </summary>
        public ConcreteCantileverExtended GetCopy()
        {
            return new ConcreteCantileverExtended { DeffaultInfo = DeffaultInfo, Line = Line, Offset = Offset, Type = Type };
        }
    }
    public class ConcreteCantileverInfo
    {
        public double ConcreteCantileverTop { get; set; }
        public double ConcreteCantileverBottom { get; set; }
        public double ConcreteCantileverLeft { get; set; }
        public double ConcreteCantileverRight { get; set; }
        public double ConcreteCantileverStartSuportLength { get; set; }
        public double ConcreteCantileverEndSuportLength { get; set; }

        public ConcreteCantileverInfo GetCopy()
        {
            // All six members are doubles, so this copy shares nothing with the source.
            return new ConcreteCantileverInfo { ConcreteCantileverTop = ConcreteCantileverTop, ConcreteCantileverBottom = ConcreteCantileverBottom, ConcreteCantileverLeft = ConcreteCantileverLeft, ConcreteCantileverRight = ConcreteCantileverRight, ConcreteCantileverStartSuportLength = ConcreteCantileverStartSuportLength, ConcreteCantileverEndSuportLength = ConcreteCantileverEndSuportLength };
        }
    }
    public class ConcreteCantileverSettings
    {
        public ConcreteCantileverInfo General { get; set; }
        public ConcreteCantileverInfo StructuralWall { get; set; }
        public ConcreteCantileverInfo StructuralFraming { get; set; }
        public ConcreteCantileverInfo Grid { get; set; }
        /// <summary>
        /// Creating all four sets here leaves none of them null, and each starts with every
        /// dimension at zero.
        /// </summary>
        public ConcreteCantileverSettings()
        {
            General = new ConcreteCantileverInfo();
            StructuralWall = new ConcreteCantileverInfo();
            StructuralFraming = new ConcreteCantileverInfo();
            Grid = new ConcreteCantileverInfo();
        }
    }
}
