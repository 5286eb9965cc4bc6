/*
 * Accepts only floors that have a slab shape editor from GetSlabShapeEditorExtension and for which
 * PersistanceSchema.HasInfo reports no stored data; every reference is rejected.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using AlvoNo.ElementUtils;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance.Schemas;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Selection
{
    public class NotSplitedFloorSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element element)
        {
            return element is Floor && ((Floor)element).GetSlabShapeEditorExtension() != null && !PersistanceSchema.HasInfo(element);
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
