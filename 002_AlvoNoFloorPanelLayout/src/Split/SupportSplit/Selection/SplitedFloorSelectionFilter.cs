/*
 * Mirror of the not-split floor filter: accepts floors with a slab shape editor for which
 * PersistanceSchema.HasInfo reports stored data, and rejects every reference.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using AlvoNo.ElementUtils;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance.Schemas;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Selection
{
    public class SplitedFloorSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element element)
        {
            return element is Floor && ((Floor)element).GetSlabShapeEditorExtension() != null && PersistanceSchema.HasInfo(element);
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
