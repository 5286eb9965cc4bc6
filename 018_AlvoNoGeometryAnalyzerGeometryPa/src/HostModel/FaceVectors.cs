using Autodesk.Revit.DB;

namespace AlvoNo.GeometryAnalyzer.HostModel;

/// <summary>
/// The directions of a host face: its normal, left to right along the face and bottom to top
/// across it (a right-handed set: LeftToRight x BottomToTop = Normal).
/// </summary>
public class FaceVectors
{
    public FaceVectors(XYZ normal, XYZ leftToRight)
    {
        Normal = normal.Normalize();
        LeftToRight = (leftToRight - Normal * leftToRight.DotProduct(Normal)).Normalize();
        BottomToTop = Normal.CrossProduct(LeftToRight).Normalize();
    }

    public XYZ Normal { get; }

    public XYZ LeftToRight { get; }

    public XYZ BottomToTop { get; }

    /// <summary>
    /// The profile vector for the view direction: left to right seen along the normal, right to left seen against it.
    /// </summary>
    public XYZ GetPV(XYZ viewNormal)
    {
        return viewNormal.DotProduct(Normal) >= 0 ? LeftToRight : LeftToRight.Negate();
    }
}
