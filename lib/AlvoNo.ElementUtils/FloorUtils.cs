using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class FloorUtils
    {
        /// <summary>
        /// The planar faces of the floor's solids for the layer: the faces facing up for the top,
        /// those facing down for the bottom, every face otherwise.
        /// </summary>
        public static List<PlanarFace> GetPlanarFaces(this Floor floor, LayerType layerType)
        {
            return floor.GetFaces(layerType).OfType<PlanarFace>().ToList();
        }

        public static List<Face> GetFaces(this Floor floor, LayerType layerType)
        {
            var faces = new List<Face>();
            var geometry = floor.get_Geometry(new Options { ComputeReferences = true });
            if (geometry == null)
            {
                return faces;
            }
            foreach (var solid in geometry.OfType<Solid>())
            {
                foreach (Face face in solid.Faces)
                {
                    var normal = (face as PlanarFace)?.FaceNormal;
                    switch (layerType)
                    {
                        case LayerType.TopUnderFinish:
                            if (normal != null && normal.Z > 0.5)
                            {
                                faces.Add(face);
                            }
                            break;
                        case LayerType.Bottom:
                            if (normal != null && normal.Z < -0.5)
                            {
                                faces.Add(face);
                            }
                            break;
                        default:
                            faces.Add(face);
                            break;
                    }
                }
            }
            return faces;
        }

        /// <summary>
        /// The floor's slab shape editor (one access point for the Revit versions that differ here).
        /// </summary>
        public static SlabShapeEditor GetSlabShapeEditorExtension(this Floor floor)
        {
            return floor?.SlabShapeEditor;
        }

        /// <summary>
        /// Enables shape editing when it is not enabled yet.
        /// </summary>
        public static void EnableExt(this SlabShapeEditor editor)
        {
            if (!editor.IsEnabled)
            {
                editor.Enable();
            }
        }

        /// <summary>
        /// The floor types of the document.
        /// </summary>
        public static List<FloorType> FloorTypes(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FloorType)).Cast<FloorType>().ToList();
        }

        /// <summary>
        /// A small square floor of the first floor type, for lookups that need a floor to exist.
        /// </summary>
        public static Floor CreateDummyFloor(Document doc)
        {
            var type = FloorTypes(doc).FirstOrDefault();
            var level = new FilteredElementCollector(doc).OfClass(typeof(Level)).FirstElement();
            var loop = new CurveLoop();
            var p = new[] { XYZ.Zero, new XYZ(1, 0, 0), new XYZ(1, 1, 0), new XYZ(0, 1, 0) };
            for (int i = 0; i < 4; i++)
            {
                loop.Append(Line.CreateBound(p[i], p[(i + 1) % 4]));
            }
            return Floor.Create(doc, new List<CurveLoop> { loop }, type?.Id ?? ElementId.InvalidElementId, level?.Id ?? ElementId.InvalidElementId);
        }

        /// <summary>
        /// The face a reference picked, and the host floor (and its document's transform) it lies on.
        /// </summary>
        public static Face GetFaceAndFloorByReference(List<Document> docs, Reference reference, LayerType layerType, ref HostObject host, ref Transform transform)
        {
            foreach (var doc in docs)
            {
                var floor = doc.GetElement(reference.ElementId) as Floor;
                if (floor == null)
                {
                    continue;
                }
                host = floor;
                transform = Transform.Identity;
                var faces = floor.GetFaces(LayerType.ByLayerAll);
                if (reference.GlobalPoint == null)
                {
                    return floor.GetFaces(LayerType.TopUnderFinish).FirstOrDefault();
                }
                return faces.OrderBy(f => f.Project(reference.GlobalPoint)?.Distance ?? double.MaxValue)
                    .FirstOrDefault(f => f.Project(reference.GlobalPoint) != null);
            }
            return null;
        }

        /// <summary>
        /// A flat floor of the type on the level, bounded by the curves.
        /// </summary>
        public static Floor NewFloor(Document doc, CurveArray profile, Level level, FloorType floorType, bool structural)
        {
            var loop = new CurveLoop();
            foreach (Curve curve in profile)
            {
                loop.Append(curve);
            }
            return Floor.Create(doc, new List<CurveLoop> { loop }, floorType.Id, level.Id);
        }

        /// <summary>
        /// A sloped floor; the stand-in host lays it flat along the slope line's level (plain planar case).
        /// </summary>
        public static Floor NewSlab(Document doc, FloorType floorType, CurveArray profile, Level level, Line slopeLine, double slope, bool structural)
        {
            return NewFloor(doc, profile, level, floorType, structural);
        }

        /// <summary>
        /// Sets the floor's shared parameters by name (those it has) to the values.
        /// </summary>
        public static void SetSharedParameters(Floor floor, List<Tuple<string, double>> namesAndValues)
        {
            foreach (var nameAndValue in namesAndValues)
            {
                floor.LookupParameter(nameAndValue.Item1)?.SetParameterValue(nameAndValue.Item2);
            }
        }

        private static readonly Guid CantileverSchemaGuid = new Guid("6A0F2C61-3B3D-4C2B-9C49-2F8E0B6E5D21");

        /// <summary>
        /// Records the floor's concrete cantilevers (each edge line and how far it reaches out) in the
        /// floor's extensible storage, one "x0,y0,x1,y1,offset" entry per cantilever.
        /// </summary>
        public static void SetConcreteCantilever(Document doc, Floor floor, List<ConcreteCantilever> cantilevers)
        {
            var schema = Autodesk.Revit.DB.ExtensibleStorage.Schema.Lookup(CantileverSchemaGuid);
            if (schema == null)
            {
                var builder = new Autodesk.Revit.DB.ExtensibleStorage.SchemaBuilder(CantileverSchemaGuid);
                builder.SetSchemaName("ConcreteCantilevers");
                builder.AddArrayField("Cantilevers", typeof(string));
                schema = builder.Finish();
            }
            var entity = new Autodesk.Revit.DB.ExtensibleStorage.Entity(schema);
            var entries = (cantilevers ?? new List<ConcreteCantilever>())
                .Where(c => c?.Line != null)
                .Select(c => string.Join(",", new[] { c.Line.GetEndPoint(0).X, c.Line.GetEndPoint(0).Y, c.Line.GetEndPoint(1).X, c.Line.GetEndPoint(1).Y, c.Offset }
                    .Select(v => v.ToString(System.Globalization.CultureInfo.InvariantCulture))))
                .ToList();
            entity.Set<IList<string>>("Cantilevers", entries);
            floor.SetEntity(entity);
        }
    }
}
