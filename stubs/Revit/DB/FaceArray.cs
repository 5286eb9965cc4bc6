// Stand-in for Revit's Autodesk.Revit.DB.FaceArray: the faces of a solid.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FaceArray : IEnumerable<Face>
    {
        private readonly List<Face> _faces;

        public FaceArray(IEnumerable<Face> faces) { _faces = new List<Face>(faces); }

        public int Size => _faces.Count;
        public IEnumerator<Face> GetEnumerator() => _faces.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
