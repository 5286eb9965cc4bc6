using System.Linq;
using AlvoNo.Geometry;
using Autodesk.Revit.DB;

namespace AlvoNo.GeometryAnalyzer.Models;

/// <summary>
/// A face of a host as the user picked it (the reference, host and transform given with it are
/// not read).
/// </summary>
public class FaceInfo
{
    public FaceInfo(Face face, Reference reference, HostObject host, Transform transform)
    {
        Face = face;
    }

    public Face Face { get; }

    /// <summary>
    /// The face's edge lying on the line (both its ends on it), or null.
    /// </summary>
    public Curve FindEdgeCurve(Line line)
    {
        var unbound = line.GetHorizontalLineZ0();
        unbound.MakeUnbound();
        return Face?.GetEdgesAsCurves().FirstOrDefault(e => e.GetHorizontalLineZ0().IsOnCurve(unbound, 0.001));
    }
}
