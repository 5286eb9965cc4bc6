// Stand-in for Revit's Autodesk.Revit.DB.Binding: what a parameter definition is bound to in a document.
namespace Autodesk.Revit.DB
{
    public abstract class Binding
    {
    }
}
