// Stand-in for Revit's Autodesk.Revit.Exceptions.ArgumentsInconsistentException (kept in DB for the stand-in's own use).
namespace Autodesk.Revit.DB
{
    public class ArgumentsInconsistentException : System.ArgumentException
    {
        public ArgumentsInconsistentException(string message) : base(message) { }
    }
}
