using System.Collections.Generic;
using System.Linq;
using AlvoNo.Geometry;
using AlvoNo.GeometryAnalyzer.Models;
using Autodesk.Revit.DB;

namespace AlvoNo.GeometryAnalyzer.HostModel;

/// <summary>
/// One planar face of a host with its directions. Its Guid is derived from the host and the face's
/// normal, so it stays the same when the host's outline changes.
/// </summary>
public class HostFaceM
{
    public HostFaceM(HostM parentHostM, PlanarFace face, int index)
    {
        ParentHostM = parentHostM;
        Face = face;
        FaceI = new FaceInfo(face, face.Reference, parentHostM.HostElement as HostObject, Transform.Identity);
        var n = face.FaceNormal;
        Guid = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}:{1:F3},{2:F3},{3:F3}:{4}",
            parentHostM.HostElement.UniqueId, n.X, n.Y, n.Z, index);
        FaceVectors = new FaceVectors(n, GetLongestEdge().GetVectorOfCurve());
    }

    public HostM ParentHostM { get; }

    public PlanarFace Face { get; }

    public FaceInfo FaceI { get; }

    public string Guid { get; }

    public FaceVectors FaceVectors { get; private set; }

    /// <summary>
    /// The outer loop of the face's edges.
    /// </summary>
    public List<Curve> ProfileCurves => Face.GetEdgesAsCurveLoops()[0].ToList();

    /// <summary>
    /// Lays the face's left-to-right direction along the profile edge nearest the point.
    /// </summary>
    public void InitFaceVectorsByNearestProfileCurveToPoint(XYZ point)
    {
        var nearest = ProfileCurves.OrderBy(c => c.Distance(point)).First();
        FaceVectors = new FaceVectors(Face.FaceNormal, nearest.GetVectorOfCurve());
    }

    /// <summary>
    /// Lays the face's left-to-right direction along the given direction (e.g. as a side was split before).
    /// </summary>
    public void InitFaceVectorsByLeftToRight(XYZ leftToRight)
    {
        FaceVectors = new FaceVectors(Face.FaceNormal, leftToRight);
    }

    private Curve GetLongestEdge()
    {
        return ProfileCurves.OrderByDescending(c => c.Length).First();
    }
}
