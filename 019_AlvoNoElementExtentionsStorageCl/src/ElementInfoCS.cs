using Autodesk.Revit.DB;

namespace AlvoNo.ElementExtentions
{
    /// <summary>
    /// A row of the element browser: an element and, when read, the number of its space (of the
    /// space it stands in, for a placed family).
    /// </summary>
    public class ElementInfoCS
    {
        public ElementInfoCS(Element element, bool readSpaceNumber)
        {
            Element = element;
            SpaceNumber = readSpaceNumber ? (element as SpatialElement)?.Number ?? (element as FamilyInstance)?.Space?.Number ?? "" : "";
        }

        public Element Element { get; }
        public string SpaceNumber { get; }

        /// <summary>
        /// The name of the element's level; empty when it has none.
        /// </summary>
        public string Level => (Element.Document.GetElement(Element.LevelId) as Autodesk.Revit.DB.Level)?.Name ?? string.Empty;

        /// <summary>
        /// Whether the row's values may not be edited.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// The room and the floor that belong together (the room of a floor, the floor of a room),
        /// and the room's data shown in the row.
        /// </summary>
        public Autodesk.Revit.DB.Architecture.Room Room { get; set; }
        public Floor Floor { get; set; }
        public string RoomName { get; set; }
        public string RoomNumber { get; set; }
        public string Department { get; set; }
        public double RoomArea;
        public double RoomPerimeter;
    }
}
