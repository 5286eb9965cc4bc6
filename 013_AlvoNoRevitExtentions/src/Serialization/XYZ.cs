namespace AlvoNo.Revit.Extentions.Serialization;

/// <summary>
/// A point that XML serialization can store (Revit's XYZ has no parameterless constructor).
/// </summary>
public class XYZ
{
    public XYZ()
    {
    }

    public XYZ(Autodesk.Revit.DB.XYZ point)
    {
        X = point.X;
        Y = point.Y;
        Z = point.Z;
    }

    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }

    public Autodesk.Revit.DB.XYZ GetXYZ()
    {
        return new Autodesk.Revit.DB.XYZ(X, Y, Z);
    }
}
