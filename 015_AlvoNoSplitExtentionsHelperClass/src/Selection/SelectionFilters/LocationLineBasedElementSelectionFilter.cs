using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace AlvoNo.SplitExtentions.Selection.SelectionFilters
{
    /// <summary>
    /// Allows elements placed along a line (walls, beams, lines).
    /// </summary>
    public class LocationLineBasedElementSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element element)
        {
            return element?.Location is LocationCurve;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
