/*
 * Holds a room, a curve, a wall and an integer id as one record, all set together by the
 * constructor.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace AlvoNo.Revit.RAS.Classes.Area
{
    public class AgaRoomLine
    {
        public Room Room;
        public Wall Wall;
        public Curve Curve;
        public int agaId;
        public AgaRoomLine(Room room, Curve curve, Wall wall, int agaId)
        {
            this.Room = room;
            this.Curve  = curve;
            this.Wall = wall;
            this.agaId = agaId;
        }
    }
}
