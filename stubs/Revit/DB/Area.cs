// Stand-in for Revit's Autodesk.Revit.DB.Area: an area of an area plan, bounded like a room.
namespace Autodesk.Revit.DB
{
    public class Area : SpatialElement
    {
        public Area(Document document, Level level, XYZ point) : base(document, BuiltInCategory.OST_Areas, level, point) { }
    }
}
