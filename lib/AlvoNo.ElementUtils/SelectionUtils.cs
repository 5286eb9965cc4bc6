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
    }
}
