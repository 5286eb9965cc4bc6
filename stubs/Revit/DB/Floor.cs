// Stand-in for Revit's Autodesk.Revit.DB.Floor: a slab extruded downwards from a planar outline
// (its top face) by the thickness, raised by its height offset parameter, with a slab shape editor
// for split lines; or a floor on a level whose box a test sets.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Floor : CeilingAndFloor
    {
        private readonly double _thickness;

        public Floor(Document document, Level level) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Floors);
            LevelId = level?.Id ?? ElementId.InvalidElementId;
            SlabShapeEditor = new SlabShapeEditor(this);
        }

        /// <summary>The stand-in's own way to build a slab: a closed outline at the top elevation.</summary>
        public Floor(Document document, CurveLoop profile, double thickness) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_Floors);
            Profile = profile;
            _thickness = thickness;
            SlabShapeEditor = new SlabShapeEditor(this);
            AddParameter("Height Offset From Level", StorageType.Double, 0.0, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
            AddParameter("Span Direction Angle", StorageType.Double, 0.0, BuiltInParameter.FLOOR_PARAM_SPAN_DIRECTION);
        }

        /// <summary>A floor of the type on the level: the outline is laid at the level's elevation.</summary>
        public static Floor Create(Document document, IList<CurveLoop> profile, ElementId floorTypeId, ElementId levelId)
        {
            var level = document.GetElement(levelId) as Level;
            var z = level?.Elevation ?? 0;
            var loop = new CurveLoop();
            foreach (var c in profile[0])
                loop.Append(Line.CreateBound(new XYZ(c.GetEndPoint(0).X, c.GetEndPoint(0).Y, z), new XYZ(c.GetEndPoint(1).X, c.GetEndPoint(1).Y, z)));
            var type = document.GetElement(floorTypeId) as FloorType;
            return new Floor(document, loop, type?.Thickness ?? 1.0) { TypeId = floorTypeId, LevelId = levelId };
        }

        /// <summary>The outline; a test changes it as a user edits the slab's sketch.</summary>
        public CurveLoop Profile { get; set; }
        public SlabShapeEditor SlabShapeEditor { get; }
        public double Thickness => FloorType?.Thickness ?? _thickness;

        public FloorType FloorType
        {
            get => Document.GetElement(TypeId) as FloorType;
            set
            {
                var old = TypeId;
                TypeId = value.Id;
                Document.RecordUndo(() => TypeId = old);
            }
        }

        /// <summary>Top face (normal up), bottom face (normal down) and one face per outline edge.</summary>
        public override GeometryElement get_Geometry(Options options)
        {
            if (Profile == null)
                return null;
            var lift = new XYZ(0, 0, get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM)?.AsDouble() ?? 0);
            var top = Profile.Select(c => c.GetEndPoint(0) + lift).ToList();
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

        /// <summary>The box of the slab's body; none for a floor with no outline.</summary>
        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            var corners = get_Geometry(null)?.OfType<Solid>().SelectMany(s => s.Faces).SelectMany(f => f.GetEdgesAsCurveLoops()).SelectMany(l => l).Select(c => c.GetEndPoint(0)).ToList();
            if (corners == null)
                return null;
            return new BoundingBoxXYZ
            {
                Min = new XYZ(corners.Min(p => p.X), corners.Min(p => p.Y), corners.Min(p => p.Z)),
                Max = new XYZ(corners.Max(p => p.X), corners.Max(p => p.Y), corners.Max(p => p.Z)),
            };
        }

        /// <summary>The angle (radians, in plan from the X axis) the floor spans in, held in its span direction parameter.</summary>
        public double SpanDirectionAngle
        {
            get => get_Parameter(BuiltInParameter.FLOOR_PARAM_SPAN_DIRECTION)?.AsDouble() ?? 0;
            set => get_Parameter(BuiltInParameter.FLOOR_PARAM_SPAN_DIRECTION)?.Set(value);
        }
    }
}
