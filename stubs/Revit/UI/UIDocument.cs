// Stand-in for Revit's Autodesk.Revit.UI.UIDocument: an open document in the session.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }
    }
}
