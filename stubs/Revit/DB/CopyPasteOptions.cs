// Stand-in for Revit's Autodesk.Revit.DB.CopyPasteOptions: how copying handles duplicate type names.
namespace Autodesk.Revit.DB
{
    public class CopyPasteOptions
    {
        public void SetDuplicateTypeNamesHandler(IDuplicateTypeNamesHandler handler) { }
    }
}
