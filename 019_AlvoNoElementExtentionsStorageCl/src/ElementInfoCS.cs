using Autodesk.Revit.DB;

namespace AlvoNo.ElementExtentions
{
    /// <summary>
    /// A row of the element browser: an element and, when read, the number of its space.
    /// </summary>
    public class ElementInfoCS
    {
        public ElementInfoCS(Element element, bool readSpaceNumber)
        {
            Element = element;
            SpaceNumber = readSpaceNumber ? (element as SpatialElement)?.Number ?? "" : "";
        }

        public Element Element { get; }
        public string SpaceNumber { get; }

        /// <summary>
        /// The name of the element's level; empty when it has none.
        /// </summary>
        public string Level => (Element.Document.GetElement(Element.LevelId) as Autodesk.Revit.DB.Level)?.Name ?? string.Empty;
    }
}
