// Stand-in for Revit's Autodesk.Revit.UI.Selection.Selection: the user's clicks come from a queue
// that a test or a try fills (Picks): an Element or a Reference for an object pick, an XYZ for a
// point pick, a list of elements for a multiple pick. A pick with an empty queue is the user
// pressing Esc. A queued element that the pick's filter does not allow cannot be clicked: it throws.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public class Selection
    {
        private readonly UIDocument _uiDocument;
        private ICollection<ElementId> _selected = new List<ElementId>();

        internal Selection(UIDocument uiDocument) { _uiDocument = uiDocument; }

        /// <summary>The user's next clicks.</summary>
        public Queue<object> Picks { get; } = new Queue<object>();

        public ICollection<ElementId> GetElementIds() => _selected.ToList();
        public void SetElementIds(ICollection<ElementId> ids) => _selected = ids.ToList();

        public Reference PickObject(ObjectType objectType) => PickObject(objectType, null, null);
        public Reference PickObject(ObjectType objectType, ISelectionFilter filter) => PickObject(objectType, filter, null);

        public Reference PickObject(ObjectType objectType, ISelectionFilter filter, string statusPrompt)
        {
            return ToReference(Next(), filter);
        }

        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter filter, string statusPrompt)
        {
            var pick = Next();
            var items = pick is System.Collections.IEnumerable many && !(pick is string) ? many.Cast<object>() : new[] { pick };
            return items.Select(i => ToReference(i, filter)).ToList();
        }

        public XYZ PickPoint(ObjectSnapTypes snapSettings) => PickPoint(snapSettings, null);

        public XYZ PickPoint(ObjectSnapTypes snapSettings, string statusPrompt)
        {
            var pick = Next();
            return pick as XYZ ?? throw new InvalidOperationException("The next pick is not a point: " + pick);
        }

        private object Next()
        {
            if (Picks.Count == 0)
                throw new Autodesk.Revit.Exceptions.OperationCanceledException("The user aborted the pick operation.");
            return Picks.Dequeue();
        }

        private Reference ToReference(object pick, ISelectionFilter filter)
        {
            var reference = pick as Reference ?? (pick is Element element ? new Reference(element) : null);
            if (reference == null)
                throw new InvalidOperationException("The next pick is not an element: " + pick);
            var picked = _uiDocument.Document.GetElement(reference);
            if (filter != null && !filter.AllowElement(picked))
                throw new InvalidOperationException("The pick's filter does not allow " + picked?.Name + ".");
            return reference;
        }
    }
}
