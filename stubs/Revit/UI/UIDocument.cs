// Stand-in for Revit's Autodesk.Revit.UI.UIDocument: an open document in the session, with the user's selection.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
            // Every UIDocument of a document shares the user's one selection (and pick queue), as in Revit.
            Selection = SharedSelections.GetValue(document, d => new Selection.Selection(this));
        }

        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Document, Selection.Selection> SharedSelections =
            new System.Runtime.CompilerServices.ConditionalWeakTable<Document, Selection.Selection>();

        public Document Document { get; }
        public Selection.Selection Selection { get; }
        public View ActiveView { get => Document.ActiveView; set => Document.ActiveView = value; }

        public void RefreshActiveView() { }

        public UIApplication Application => new UIApplication(Document.Application) { ActiveUIDocument = this };

        /// <summary>The elements Revit last zoomed the view to.</summary>
        public ElementSet ShownElements { get; private set; }

        public void ShowElements(ElementSet elements) => ShownElements = elements;
    }
}
