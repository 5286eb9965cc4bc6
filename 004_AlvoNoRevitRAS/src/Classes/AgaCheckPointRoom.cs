/*
 * Pairs a model point with a room so both travel together; the parameterless constructor leaves
 * both fields null.
 */
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.RAS.Classes
{
    public class AgaCheckPointRoom
    {
        public XYZ CheckPoint;//točka v roomu
        public Room Room;

        public AgaCheckPointRoom(XYZ CheckPoint, Room Room)
        {
            this.CheckPoint = CheckPoint;
            this.Room = Room;
        }
        public AgaCheckPointRoom()
        {

        }
    }
}
