// Stand-in for Revit's Autodesk.Revit.DB.IntersectionResultArray: the points of an intersection.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class IntersectionResultArray : IEnumerable
    {
        private readonly List<IntersectionResult> _items = new List<IntersectionResult>();

        public int Size => _items.Count;
        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public IntersectionResult this[int index] => _items[index];
        public IntersectionResult get_Item(int index) => _items[index];
        public void Append(IntersectionResult item) => _items.Add(item);
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
