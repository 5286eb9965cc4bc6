using Autodesk.Revit.DB;

namespace AlvoNo.ElementExtentions
{
    /// <summary>
    /// What the element browsers show of an element: the element and the name of its level.
    /// </summary>
    public class ElementInfoCS
    {
        public ElementInfoCS(Element element, bool readOnly)
        {
            Element = element;
            ReadOnly = readOnly;
            Level = (element.Document.GetElement(element.LevelId) as Level)?.Name ?? string.Empty;
        }

        public Element Element { get; }
        public bool ReadOnly { get; set; }
        public string Level { get; }
    }
}
