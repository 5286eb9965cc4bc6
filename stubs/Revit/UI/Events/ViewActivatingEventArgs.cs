// Stand-in for Revit's Autodesk.Revit.UI.Events.ViewActivatingEventArgs: the view about to become active.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Events
{
    public class ViewActivatingEventArgs : System.EventArgs
    {
        public View CurrentActiveView { get; }
        public View NewActiveView { get; }
    }
}
