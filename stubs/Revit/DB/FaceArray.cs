// Stand-in for Revit's Autodesk.Revit.DB.FaceArray: a list of faces.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FaceArray : IEnumerable
    {
        private readonly List<Face> _faces = new List<Face>();

        public int Size => _faces.Count;
        public void Append(Face face) => _faces.Add(face);
        public IEnumerator GetEnumerator() => _faces.GetEnumerator();
    }
}
