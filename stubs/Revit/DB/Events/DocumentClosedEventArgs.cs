// Stand-in for Revit's Autodesk.Revit.DB.Events.DocumentClosedEventArgs: the arguments of a document event.
namespace Autodesk.Revit.DB.Events
{
    public class DocumentClosedEventArgs : System.EventArgs
    {
    }
}
