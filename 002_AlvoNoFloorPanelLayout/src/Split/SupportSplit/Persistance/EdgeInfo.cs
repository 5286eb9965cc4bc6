/*
 * Serializable description of one floor edge: start and end points, the Support behind it, an edge
 * type that stays Undefined unless set, a creation method and a group number.
 */
using AlvoNo.ElementUtils;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Enums;
using AlvoNo.Revit.Extentions.Serialization;
using AlvoNo.Utilities.SerializationUtils;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance
{
    public class EdgeInfo 
    {
        public XYZ StartPoint { get; set; }

        public XYZ EndPoint { get; set; }

        public EdgeType EdgeType = EdgeType.Undefined;

        public Support Support { get; set; }

        public CreationMethod CreationMethod { get; set; }

        public ulong GroupNumber { get; set; }
    }
}
