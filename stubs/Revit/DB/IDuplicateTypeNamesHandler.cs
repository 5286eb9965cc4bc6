// Stand-in for Revit's Autodesk.Revit.DB.IDuplicateTypeNamesHandler: decides on types copied under a name in use.
namespace Autodesk.Revit.DB
{
    public interface IDuplicateTypeNamesHandler
    {
        DuplicateTypeAction OnDuplicateTypeNamesFound(DuplicateTypeNamesHandlerArgs args);
    }
}
