using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace AlvoNo.ElementUtils
{
    public static class SelectionUtils
    {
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
    }
}
