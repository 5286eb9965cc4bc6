// Stand-in for Revit's Autodesk.Revit.DB.Solid: a closed body given by its faces.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Solid : GeometryObject
    {
        public Solid(IEnumerable<Face> faces) { Faces = new FaceArray(faces); }

        public FaceArray Faces { get; }
    }
}
