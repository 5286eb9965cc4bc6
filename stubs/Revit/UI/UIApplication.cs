// Stand-in for Revit's Autodesk.Revit.UI.UIApplication: the running session with its active document.
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.UI
{
    public class UIApplication
    {
        public UIApplication(Application application) { Application = application; }

        public Application Application { get; }
        private UIDocument _activeUIDocument;

        public UIDocument ActiveUIDocument
        {
            get => _activeUIDocument;
            set { _activeUIDocument = value; if (value != null) { value.Application = this; value.Document.Application = Application; } }
        }

        public event System.EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs> Idling;
        public event System.EventHandler<Autodesk.Revit.UI.Events.ViewActivatedEventArgs> ViewActivated;
        public event System.EventHandler<Autodesk.Revit.UI.Events.ViewActivatingEventArgs> ViewActivating;
    }
}
