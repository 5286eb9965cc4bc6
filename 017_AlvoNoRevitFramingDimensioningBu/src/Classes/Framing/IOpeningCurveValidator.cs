using Autodesk.Revit.DB;

namespace AlvoNo.Revit.FramingDimensioning.Classes.Framing
{
    /// <summary>
    /// Tells whether a curve of an opening is framed.
    /// </summary>
    public interface IOpeningCurveValidator
    {
        bool IsCurveValidForFrame(Curve c);
    }
}
