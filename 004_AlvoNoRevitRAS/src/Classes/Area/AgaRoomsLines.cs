using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlvoNo.Geometry;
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
        /// Closes each room's lines into a loop: neighbouring straight lines (in the order they
        /// were added, the room's boundary order) are extended or trimmed to meet where they cross.
        /// A line two rooms share (same ends either way round) is returned once. The opening offset
        /// and data set are not needed for straight boundaries.
        /// </summary>
        public List<Curve> CloseLines(double offset, ref DataSet dataSet)
        {
            List<Curve> result = new List<Curve>();
            foreach (IGrouping<ElementId, AgaRoomLine> room in _lines.GroupBy(l => l.Room.Id))
            {
                AddOnce(result, CloseRoom(room));
            }
            return result;
        }

        /// <summary>
        /// Closes each room's lines into a loop as CloseLines does, and keeps them room by room:
        /// a line the room holds twice (same ends either way round) is kept once. The opening
        /// width, data set and gravity flag are not needed for straight boundaries.
        /// </summary>
        public Dictionary<Element, List<Curve>> CloseLinesForRoomsAndClearDublicated(double openingWidth, ref DataSet dataSet, bool calculateGravityPosition)
        {
            Dictionary<Element, List<Curve>> result = new Dictionary<Element, List<Curve>>();
            foreach (IGrouping<ElementId, AgaRoomLine> room in _lines.GroupBy(l => l.Room.Id))
            {
                List<Curve> roomCurves = new List<Curve>();
                AddOnce(roomCurves, CloseRoom(room));
                result.Add(room.First().Room, roomCurves);
            }
            return result;
        }

        // The room's lines with neighbouring straight lines extended or trimmed to meet.
        private static IEnumerable<Curve> CloseRoom(IEnumerable<AgaRoomLine> room)
        {
            List<Curve> curves = room.Select(l => l.Curve).ToList();
            XYZ[] starts = curves.Select(c => c.GetEndPoint(0)).ToArray();
            XYZ[] ends = curves.Select(c => c.GetEndPoint(1)).ToArray();
            for (int i = 0; i < curves.Count; i++)
            {
                int j = (i + 1) % curves.Count;
                XYZ meet = curves[i] is Line first && curves[j] is Line second ? Crossing(first, second) : null;
                if (meet != null)
                {
                    ends[i] = meet;
                    starts[j] = meet;
                }
            }
            for (int i = 0; i < curves.Count; i++)
            {
                yield return curves[i] is Line && !starts[i].IsAlmostEqualTo(ends[i], 1e-6) ? Line.CreateBound(starts[i], ends[i]) : curves[i];
            }
        }

        // Adds each curve unless the list holds one with the same ends either way round.
        private static void AddOnce(List<Curve> list, IEnumerable<Curve> curves)
        {
            foreach (Curve closed in curves)
            {
                if (!list.Any(c => c.IsCurvesEqual(closed, 1e-6)))
                {
                    list.Add(closed);
                }
            }
        }

        // Where the two lines, taken as unbounded, cross in plan; null when they are parallel.
        private static XYZ Crossing(Line first, Line second)
        {
            XYZ p = first.GetEndPoint(0), r = first.GetEndPoint(1) - p;
            XYZ q = second.GetEndPoint(0), s = second.GetEndPoint(1) - q;
            double denominator = r.X * s.Y - r.Y * s.X;
            if (System.Math.Abs(denominator) < 1e-12)
            {
                return null;
            }
            double t = ((q.X - p.X) * s.Y - (q.Y - p.Y) * s.X) / denominator;
            return new XYZ(p.X + r.X * t, p.Y + r.Y * t, p.Z);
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
