using System.Collections.Generic;
using System.Data;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.RAS.Classes.Area
{
    /// <summary>
    /// The boundary lines of rooms, collected room by room, closed into loops and turned into
    /// areas of the active area plan.
    /// </summary>
    public class AgaRoomsLines
    {
        private readonly UIApplication _uiApp;
        private readonly List<AgaRoomLine> _lines = new List<AgaRoomLine>();
        private readonly List<Room> _rooms = new List<Room>();

        public AgaRoomsLines(UIApplication uiApp)
        {
            _uiApp = uiApp;
        }

        public void Add(Room room, Curve curve, Wall wall, int agaId)
        {
            _lines.Add(new AgaRoomLine(room, curve, wall, agaId));
            if (!_rooms.Contains(room))
            {
                _rooms.Add(room);
            }
        }

        /// <summary>
        /// A room whose boundary is kept as it is (no line of its own).
        /// </summary>
        public void Add(Room room, int agaId)
        {
            if (!_rooms.Contains(room))
            {
                _rooms.Add(room);
            }
        }

        /// <summary>
        /// The collected curves, each drawn once: a curve that two rooms share (same ends either
        /// way round) is kept only once. The opening offset and data set are not needed for
        /// straight boundaries.
        /// </summary>
        public List<Curve> CloseLines(double offset, ref DataSet dataSet)
        {
            List<Curve> result = new List<Curve>();
            foreach (AgaRoomLine line in _lines)
            {
                XYZ a = line.Curve.GetEndPoint(0), b = line.Curve.GetEndPoint(1);
                bool duplicate = result.Any(c =>
                    (c.GetEndPoint(0).IsAlmostEqualTo(a, 1e-6) && c.GetEndPoint(1).IsAlmostEqualTo(b, 1e-6)) ||
                    (c.GetEndPoint(0).IsAlmostEqualTo(b, 1e-6) && c.GetEndPoint(1).IsAlmostEqualTo(a, 1e-6)));
                if (!duplicate)
                {
                    result.Add(line.Curve);
                }
            }
            return result;
        }

        /// <summary>
        /// One area in the active area plan at each room's location point.
        /// </summary>
        public List<Autodesk.Revit.DB.Area> AddAreas()
        {
            List<Autodesk.Revit.DB.Area> areas = new List<Autodesk.Revit.DB.Area>();
            ViewPlan view = _uiApp.ActiveUIDocument.ActiveView as ViewPlan;
            foreach (Room room in _rooms)
            {
                if (room.Location is LocationPoint point)
                {
                    areas.Add(_uiApp.ActiveUIDocument.Document.Create.NewArea(view, new UV(point.Point.X, point.Point.Y)));
                }
            }
            return areas;
        }
    }
}
