// Stand-in for Revit's Autodesk.Revit.DB.Document: an in-memory model holding elements by id.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        private readonly Dictionary<int, Element> _elements = new Dictionary<int, Element>();
        private int _nextId = 100000;

        public string Title { get; set; } = "Project1";
        public string PathName { get; set; } = "";

        internal void Add(Element element)
        {
            element.Id = new ElementId(_nextId++);
            _elements[element.Id.IntegerValue] = element;
        }

        public Element GetElement(ElementId id) =>
            id != null && _elements.TryGetValue(id.IntegerValue, out var e) ? e : null;

        public Element GetElement(string uniqueId) => _elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId);

        public ICollection<ElementId> Delete(ElementId id)
        {
            var deleted = new List<ElementId>();
            if (id != null && _elements.Remove(id.IntegerValue))
                deleted.Add(id);
            return deleted;
        }

        internal IEnumerable<Element> Elements => _elements.Values;

        public Autodesk.Revit.Creation.Document Create => new Autodesk.Revit.Creation.Document(this);
    }
}
