// Stand-in for Revit's Autodesk.Revit.DB.EdgeArray: a list of edges.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class EdgeArray : IEnumerable
    {
        private readonly List<Edge> _edges = new List<Edge>();

        public int Size => _edges.Count;
        public void Append(Edge edge) => _edges.Add(edge);
        public IEnumerator GetEnumerator() => _edges.GetEnumerator();
    }
}
