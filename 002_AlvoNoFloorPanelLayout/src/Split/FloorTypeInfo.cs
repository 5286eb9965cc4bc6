/*
 * Looks up the precast and cast-in-place floor types by exact name among the document's floor
 * types. A name that is null or empty, that matches no type, or that matches an element that is
 * not a FloorType leaves its property null.
 */
using Autodesk.Revit.DB;

namespace AlvoNo.FloorPanelLayout.Split
{
    public class FloorTypeInfo
    {
        public FloorType Precast { get; set; }
        public FloorType CastInPlace { get; set; }

        internal static FloorTypeInfo GetFloorTypeInfo(Document doc, string precastFloorType, string castInPlaceFloorType)
        {
            var floorTypeInfo = new FloorTypeInfo();
            var floorTypes = ElementUtils.FloorUtils.FloorTypes(doc);

            if (!string.IsNullOrEmpty(precastFloorType))
            {
                // List.Find returns the first type whose name matches, so if two types share a
                // name the earlier one wins.
                var precastType = floorTypes.Find(t => t.Name == precastFloorType);
                floorTypeInfo.Precast = precastType as FloorType;
            }
            if (!string.IsNullOrEmpty(castInPlaceFloorType))
            {
                var castInPlaceType = floorTypes.Find(t => t.Name == castInPlaceFloorType);
                floorTypeInfo.CastInPlace = castInPlaceType as FloorType;
            }

            return floorTypeInfo;
        }
    }
}
