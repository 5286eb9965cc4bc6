// Stand-in for Revit's Autodesk.Revit.UI.Events.ViewActivatedEventArgs: the view that became active.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Events
{
    public class ViewActivatedEventArgs : System.EventArgs
    {
        public View CurrentActiveView { get; }
        public View PreviousActiveView { get; }
    }
}
