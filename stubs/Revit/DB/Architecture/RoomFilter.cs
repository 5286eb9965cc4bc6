// Stand-in for Revit's Autodesk.Revit.DB.Architecture.RoomFilter: rooms.
namespace Autodesk.Revit.DB.Architecture
{
    public class RoomFilter : ElementFilter
    {
        public override bool PassesFilter(Element element) => element is Room;
    }
}
