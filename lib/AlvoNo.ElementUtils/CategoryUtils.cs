using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// Choosing categories of the model.
    /// </summary>
    public static class CategoryUtils
    {
        /// <summary>
        /// The categories of the selected elements (of the whole model when nothing is selected),
        /// by name.
        /// </summary>
        public static Dictionary<string, Category> ChooseCategory(UIApplication uiApp)
        {
            Document document = uiApp.ActiveUIDocument.Document;
            IEnumerable<Element> elements = SelectionUtils.GetSelectionElements(uiApp.ActiveUIDocument);
            if (!elements.Any())
            {
                elements = new FilteredElementCollector(document).WhereElementIsNotElementType();
            }
            Dictionary<string, Category> result = new Dictionary<string, Category>();
            foreach (Element element in elements.Where(e => e.Category != null))
            {
                result[element.Category.Name] = element.Category;
            }
            return result;
        }
    }
}
