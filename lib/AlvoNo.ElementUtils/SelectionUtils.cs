using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// The user's selection: reading, setting, clearing it and picking one element.
    /// </summary>
    public static class SelectionUtils
    {
        public static List<Element> GetSelectionElements(UIDocument uiDocument)
        {
            return uiDocument.Selection.GetElementIds().Select(id => uiDocument.Document.GetElement(id)).Where(e => e != null).ToList();
        }

        public static void ClearSelection(UIDocument uiDocument)
        {
            uiDocument.Selection.SetElementIds(new List<ElementId>());
        }

        /// <summary>
        /// Selects the elements, replacing the selection or adding to it.
        /// </summary>
        public static void SelectElements(UIDocument uiDocument, List<Element> elements, bool add = false)
        {
            List<ElementId> ids = add ? uiDocument.Selection.GetElementIds().ToList() : new List<ElementId>();
            ids.AddRange(elements.Where(e => e != null && !ids.Contains(e.Id)).Select(e => e.Id));
            uiDocument.Selection.SetElementIds(ids);
        }

        public static void SelectElement(UIDocument uiDocument, Element element, bool add = false)
        {
            SelectElements(uiDocument, new List<Element>() { element }, add);
        }

        /// <summary>
        /// The user picks one element, which becomes the selection; Esc leaves the selection empty.
        /// </summary>
        public static Element PickOne(UIDocument uiDocument)
        {
            ClearSelection(uiDocument);
            try
            {
                Element element = uiDocument.Document.GetElement(uiDocument.Selection.PickObject(ObjectType.Element));
                SelectElement(uiDocument, element);
                return element;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
        }
    }
}
