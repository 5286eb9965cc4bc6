// Stand-in for Revit's Autodesk.Revit.DB.Events.DocumentClosingEventArgs: the arguments of a document event.
namespace Autodesk.Revit.DB.Events
{
    public class DocumentClosingEventArgs : System.EventArgs
    {
    }
}
