// Stand-in for Revit's Autodesk.Revit.DB.IntersectionResultArray: the points where curves meet.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class IntersectionResultArray : IEnumerable
    {
        private readonly List<IntersectionResult> _results = new List<IntersectionResult>();

        public int Size => _results.Count;
        public bool IsEmpty => _results.Count == 0;
        public void Append(IntersectionResult result) => _results.Add(result);
        public IntersectionResult get_Item(int index) => _results[index];
        public IEnumerator GetEnumerator() => _results.GetEnumerator();
    }
}
