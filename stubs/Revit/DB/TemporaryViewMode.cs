// Stand-in for Revit's Autodesk.Revit.DB.TemporaryViewMode: the temporary modes of a view.
namespace Autodesk.Revit.DB
{
    public enum TemporaryViewMode
    {
        None = 0,
        TemporaryHideIsolate = 2
    }
}
