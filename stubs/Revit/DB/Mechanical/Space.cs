// Stand-in for Revit's Autodesk.Revit.DB.Mechanical.Space: an MEP space on a level, bounded like a room.
namespace Autodesk.Revit.DB.Mechanical
{
    public class Space : SpatialElement
    {
        public Space(Document document, Level level, XYZ point) : base(document, BuiltInCategory.OST_MEPSpaces, level, point) { }

        public bool IsPointInSpace(XYZ point) => ContainsPoint(point);

        /// <summary>The room of the space's phase at its location point, if any.</summary>
        public Architecture.Room Room =>
            Location is LocationPoint lp ? Document.GetRoomAtPoint(lp.Point, Document.GetElement(PhaseId) as Phase) : null;
    }
}
