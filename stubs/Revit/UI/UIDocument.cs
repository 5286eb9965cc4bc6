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

        private UIApplication _application;

        /// <summary>The session; a UIDocument made on a document by code (not opened by the session) reaches it too.</summary>
        public UIApplication Application
        {
            get => _application ?? (_application = new UIApplication(Document.Application) { ActiveUIDocument = this });
            internal set => _application = value;
        }

        public void ShowElements(ElementSet elements) { }

        public void ShowElements(System.Collections.Generic.ICollection<ElementId> elementIds) { }
    }
}
