using Autodesk.Revit.UI;

namespace AlvoNo.ElementExtentions
{
    /// <summary>
    /// Holds the open document a job works on.
    /// </summary>
    public class DocumentContainer
    {
        public DocumentContainer(UIDocument uiDoc)
        {
            UiDoc = uiDoc;
        }

        public UIDocument UiDoc { get; }
    }
}
