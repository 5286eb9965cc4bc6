// Stand-in for Revit's Autodesk.Revit.DB.Architecture.Room: a room on a level, bounded in plan by its
// boundary loops and vertically by its base offset and upper limit.
namespace Autodesk.Revit.DB.Architecture
{
    public class Room : SpatialElement
    {
        public Room(Document document, Level level, XYZ point) : base(document, BuiltInCategory.OST_Rooms, level, point) { }

        public bool IsPointInRoom(XYZ point) => ContainsPoint(point);
    }
}
