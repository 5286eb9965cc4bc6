// Stand-in for Revit's Autodesk.Revit.UI.UIDocument: an open document in the session, with the user's selection.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
            Selection = document.UiSelection ?? (document.UiSelection = new Selection.Selection(this));
        }

        public Document Document { get; }
        public Selection.Selection Selection { get; }
        public View ActiveView { get => Document.ActiveView; set => Document.ActiveView = value; }

        public void RefreshActiveView() { }

        public UIApplication Application { get; internal set; }
    }
}
