/*
 * Provides an opening-curve validator that accepts every curve without inspecting it.
 */
using AlvoNo.Revit.FramingDimensioning.Classes.Framing;

using Autodesk.Revit.DB;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Framing.Update
{
    public class EmptyValidator : IOpeningCurveValidator
    {
        /// <summary>
        /// Returns true for any input, null included.
        /// </summary>
        public bool IsCurveValidForFrame(Curve c) => true;
    }
}
