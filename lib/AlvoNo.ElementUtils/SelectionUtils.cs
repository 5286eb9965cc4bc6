using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlvoNo.ElementUtils
{
    public static class SelectionUtils
    {
        /// <summary>
        /// The elements the user has selected in the document.
        /// </summary>
        public static List<Element> GetSelectionElements(UIDocument uiDocument)
        {
            return uiDocument.Selection.GetElementIds().Select(id => uiDocument.Document.GetElement(id)).Where(e => e != null).ToList();
        }

        public static void ClearSelection(UIDocument uiDocument)
        {
            uiDocument.Selection.SetElementIds(new List<ElementId>());
        }

        /// <summary>
        /// Selects the elements; the flag adds them to what is selected instead of replacing it.
        /// </summary>
        public static void SelectElements(UIDocument uiDocument, ElementSet elements, bool addToSelection)
        {
            var ids = addToSelection ? uiDocument.Selection.GetElementIds().ToList() : new List<ElementId>();
            foreach (Element element in elements)
            {
                if (!ids.Contains(element.Id))
                {
                    ids.Add(element.Id);
                }
            }
            uiDocument.Selection.SetElementIds(ids);
        }
    }
}
