// Stand-in for Revit's Autodesk.Revit.UI.Events.IdlingEventArgs: the arguments of a session event.
namespace Autodesk.Revit.UI.Events
{
    public class IdlingEventArgs : System.EventArgs
    {
    }
}
