// Stand-in for Revit's Autodesk.Revit.DB.Element: an element held by a stand-in Document.
using System;

namespace Autodesk.Revit.DB
{
    public class Element
    {
        public Element(Document document)
        {
            Document = document;
            UniqueId = Guid.NewGuid().ToString();
            document?.Add(this);
        }

        public Document Document { get; }
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId { get; }
        public virtual string Name { get; set; } = "";
        public Category Category { get; set; }
        public bool IsValidObject => Document != null && Document.GetElement(Id) == this;
        public Location Location { get; set; }
    }
}
