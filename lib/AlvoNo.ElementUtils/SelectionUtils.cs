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

        public static void ClearSelection(this UIDocument uiDocument)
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
    
        /// <summary>
        /// Asks the user to pick one element. With catchEscape set, Esc gives null instead of the
        /// cancellation exception.
        /// </summary>
        public static Element PromptUserToSelectInModel(this UIDocument uiDoc, ObjectType objectType, ISelectionFilter filter, string prompt, bool catchEscape)
        {
            try
            {
                var reference = uiDoc.Selection.PickObject(objectType, filter, prompt);
                return uiDoc.Document.GetElement(reference);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                if (!catchEscape)
                {
                    throw;
                }
            }
            return null;
        }

        /// <summary>
        /// Asks the user to pick elements one by one until Esc (or until maxCount, when above 0).
        /// An element picked twice is kept once unless allowRepeated is set.
        /// </summary>
        public static IList<Element> PromptUserToSelectInModelMultiEscape(this UIDocument uiDoc, ObjectType objectType, ISelectionFilter filter, string prompt, bool catchEscape, int maxCount, bool allowRepeated)
        {
            var elements = new List<Element>();
            while (maxCount <= 0 || elements.Count < maxCount)
            {
                var element = uiDoc.PromptUserToSelectInModel(objectType, filter, prompt, catchEscape);
                if (element == null)
                {
                    break;
                }
                if (allowRepeated || !elements.Exists(e => e.Id == element.Id))
                {
                    elements.Add(element);
                }
            }
            return elements;
        }

        /// <summary>
        /// Asks the user to pick one element in the active document; Esc gives null. With
        /// retryIfUserDidNotSelect, a click the filter refuses asks again.
        /// </summary>
        public static Element PromptUserToSelectInModel(UIApplication uiApp, ObjectType objectType, ISelectionFilter filter, string prompt, bool retryIfUserDidNotSelect)
        {
            while (true)
            {
                try
                {
                    return uiApp.ActiveUIDocument.PromptUserToSelectInModel(objectType, filter, prompt, true);
                }
                catch (System.InvalidOperationException)
                {
                    if (!retryIfUserDidNotSelect)
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Asks the user to pick a point on an element (a face) and gives its reference; Esc gives null.
        /// </summary>
        public static Reference PromptUserToSelectAndGetReference(UIApplication uiApp, ObjectType objectType, ISelectionFilter filter, string prompt)
        {
            try
            {
                return uiApp.ActiveUIDocument.Selection.PickObject(objectType, filter, prompt);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// The selected elements the filter allows; when there are none, the user picks them.
        /// </summary>
        public static List<Element> GetSelectedElementsOrPrompt(UIDocument uiDoc, ISelectionFilter filter, string prompt)
        {
            var selected = uiDoc.Selection.GetElementIds().Select(id => uiDoc.Document.GetElement(id))
                .Where(e => e != null && filter.AllowElement(e)).ToList();
            if (selected.Count > 0)
            {
                return selected;
            }
            return uiDoc.PromptUserToSelectInModelMultiEscape(ObjectType.Element, filter, prompt, true, 0, false).ToList();
        }

        /// <summary>
        /// The one selected element the filter allows; otherwise the user picks one (Esc gives null).
        /// </summary>
        public static Element GetElementFromSelectionOrPrompt(this Document doc, ISelectionFilter filter, string prompt, bool isWallHandAndHandler = false)
        {
            var uiDoc = new UIDocument(doc);
            var selected = uiDoc.Selection.GetElementIds().Select(id => doc.GetElement(id))
                .Where(e => e != null && filter.AllowElement(e)).ToList();
            if (selected.Count == 1)
            {
                return selected[0];
            }
            return uiDoc.PromptUserToSelectInModel(ObjectType.Element, filter, prompt, true);
        }

        /// <summary>
        /// Selects the elements; the flag adds them to what is selected instead of replacing it.
        /// </summary>
        public static void SelectElements(UIDocument uiDocument, ElementSet elements, bool add)
        {
            SelectElements(uiDocument, elements.Cast<Element>().ToList(), add);
        }

        /// <summary>
        /// Makes the elements the document's selection.
        /// </summary>
        public static void SelectElementsInDocument(UIDocument uiDocument, List<Element> elements)
        {
            SelectElements(uiDocument, elements, false);
        }
    }
}
