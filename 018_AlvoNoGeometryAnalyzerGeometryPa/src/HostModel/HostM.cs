using System.Collections.Generic;
using System.Linq;
using AlvoNo.ElementUtils;
using Autodesk.Revit.DB;

namespace AlvoNo.GeometryAnalyzer.HostModel;

/// <summary>
/// A host element (a floor) with its faces: all its planar faces and its top faces, and the face
/// the user picked, if any.
/// </summary>
public class HostM
{
    public HostM(Element hostElement, LayerType layer)
    {
        HostElement = hostElement;
        Layer = layer;
        var floor = hostElement as Floor;
        var all = floor?.GetPlanarFaces(LayerType.ByLayerAll) ?? new List<PlanarFace>();
        HostAllFaces = all.Select((f, i) => new HostFaceM(this, f, i)).ToList();
        TopFaces = HostAllFaces.Where(f => f.Face.FaceNormal.Z > 0.5).ToList();
    }

    public Element HostElement { get; }

    public LayerType Layer { get; }

    public List<HostFaceM> HostAllFaces { get; }

    public List<HostFaceM> TopFaces { get; }

    public HostFaceM SelectedFace { get; set; }
}
