using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace AlvoNo.SplitExtentions.Selection.SelectionFilters
{
    /// <summary>
    /// Allows the elements of one category.
    /// </summary>
    public class CategorySelectionFilter : ISelectionFilter
    {
        private readonly BuiltInCategory _category;

        public CategorySelectionFilter(BuiltInCategory category)
        {
            _category = category;
        }

        public bool AllowElement(Element element)
        {
            return element?.Category?.BuiltInCategory == _category;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
