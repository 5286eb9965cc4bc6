// Stand-in for Revit's Autodesk.Revit.DB.ReferenceArray: an ordered list of references.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ReferenceArray : IEnumerable
    {
        private readonly List<Reference> _items = new List<Reference>();

        public int Size => _items.Count;

        public void Append(Reference reference) => _items.Add(reference);

        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
