// Stand-in for Revit's Autodesk.Revit.Exceptions.OperationCanceledException: the user pressed Esc
// while asked to pick (the stand-in: the pick queue is empty).
namespace Autodesk.Revit.Exceptions
{
    public class OperationCanceledException : System.OperationCanceledException
    {
        public OperationCanceledException(string message) : base(message) { }
    }
}
