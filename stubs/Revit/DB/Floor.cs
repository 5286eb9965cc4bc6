// Stand-in for Revit's Autodesk.Revit.DB.Floor: a slab extruded downwards from a planar outline
// (its top face) by the thickness, with a slab shape editor for split lines.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Floor : HostObject
    {
        /// <summary>The stand-in's own way to build a slab: a closed outline at the top elevation.</summary>
        public Floor(Document document, CurveLoop profile, double thickness) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Floors);
            Profile = profile;
            Thickness = thickness;
            SlabShapeEditor = new SlabShapeEditor(this);
        }

        public CurveLoop Profile { get; }
        public double Thickness { get; }
        public SlabShapeEditor SlabShapeEditor { get; }

        /// <summary>Top face (normal up), bottom face (normal down) and one face per outline edge.</summary>
        public override GeometryElement get_Geometry(Options options)
        {
            var top = Profile.Select(c => c.GetEndPoint(0)).ToList();
            if (new PlanarFace(top).FaceNormal.Z < 0)
                top.Reverse();
            var down = new XYZ(0, 0, -Thickness);
            var bottom = top.Select(p => p + down).Reverse().ToList();
            var faces = new List<Face> { new PlanarFace(top), new PlanarFace(bottom) };
            for (int i = 0; i < top.Count; i++)
            {
                var a = top[i];
                var b = top[(i + 1) % top.Count];
                faces.Add(new PlanarFace(new List<XYZ> { b, a, a + down, b + down }));
            }
            foreach (var face in faces)
                face.Reference = new Reference(this);
            return new GeometryElement(new GeometryObject[] { new Solid(faces) });
        }
    }
}
