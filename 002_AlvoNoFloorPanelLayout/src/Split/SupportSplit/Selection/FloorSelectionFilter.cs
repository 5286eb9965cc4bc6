/*
 * Lets the element picker accept only floors whose GetSlabShapeEditorExtension result is non-null;
 * AllowReference returns false, so no sub-element reference is accepted.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using AlvoNo.ElementUtils;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Selection
{
    public class FloorSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element element)
        {
            return element is Floor && ((Floor)element).GetSlabShapeEditorExtension() != null;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
