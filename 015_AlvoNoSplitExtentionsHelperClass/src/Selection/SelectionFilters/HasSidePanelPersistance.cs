using AlvoNo.SplitExtentions.Persistance.Schemas;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace AlvoNo.SplitExtentions.Selection.SelectionFilters
{
    /// <summary>
    /// Allows elements of the category that were created for a layout panel.
    /// </summary>
    public class HasSidePanelPersistance : ISelectionFilter
    {
        private readonly BuiltInCategory _category;

        public HasSidePanelPersistance(BuiltInCategory category)
        {
            _category = category;
        }

        public bool AllowElement(Element element)
        {
            return element?.Category?.BuiltInCategory == _category && CreatedPanelPersistanceSchema.HasPanelInfo(element);
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
