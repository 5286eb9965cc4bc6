using Autodesk.Revit.DB;

namespace AlvoNo.Utilities.Extensions;

public static class ElementExtensions
{
    /// <summary>
    /// The curve of a line-based element's location; null for an element placed otherwise.
    /// </summary>
    public static Curve GetLocationCurveCurve(this Element element)
    {
        return (element?.Location as LocationCurve)?.Curve;
    }

    /// <summary>
    /// A copy of the location curve, so changing it leaves the element as it is.
    /// </summary>
    public static Curve GetLocationCurveCurveRecalculated(this Element element)
    {
        return element.GetLocationCurveCurve()?.Clone();
    }

    /// <summary>
    /// The material set as the instance's structural material; null when none is set.
    /// </summary>
    public static Material GetStructuralMaterial(this FamilyInstance instance)
    {
        return instance.Document.GetElement(instance.StructuralMaterialId) as Material;
    }
}
