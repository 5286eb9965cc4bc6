using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlvoNo.ElementUtils
{
    public static class UIDocumentExtentions
    {
        public static void ClearSelection(this UIDocument uiDocument)
        {
            uiDocument.Selection.SetElementIds(new List<ElementId>());
        }
    }
}
