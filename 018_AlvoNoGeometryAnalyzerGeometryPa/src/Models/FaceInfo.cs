using System.Linq;
using AlvoNo.Geometry;
using Autodesk.Revit.DB;

namespace AlvoNo.GeometryAnalyzer.Models;

/// <summary>
/// A face of a host as the user picked it: the face, its reference, its host and the transform
/// from the host's document.
/// </summary>
public class FaceInfo
{
    public FaceInfo()
    {
    }

    public FaceInfo(Face face, Reference reference, HostObject host, Transform transform)
    {
        Face = face;
        Reference = reference;
        Host = host;
        Transform = transform ?? Transform.Identity;
    }

    public Face Face { get; }

    public Reference Reference { get; }

    public HostObject Host { get; }

    public Transform Transform { get; }

    /// <summary>
    /// The face's edge lying on the line (both its ends on it), or null.
    /// </summary>
    public Curve FindEdgeCurve(Line line)
    {
        var unbound = line.Clone();
        unbound.MakeUnbound();
        return Face?.GetEdgesAsCurves().FirstOrDefault(e => e.GetHorizontalLineZ0().IsOnCurve(unbound.GetHorizontalLineZ0(), 0.001));
    }
}
