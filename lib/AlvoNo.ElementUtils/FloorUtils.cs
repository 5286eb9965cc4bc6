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
    }
}
