// Stand-in for Revit's Autodesk.Revit.DB.DuplicateTypeNamesHandlerArgs: the duplicate types found.
namespace Autodesk.Revit.DB
{
    public class DuplicateTypeNamesHandlerArgs
    {
    }
}
