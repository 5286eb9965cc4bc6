// Stand-in for Revit's Autodesk.Revit.DB.DuplicateTypeAction: keep the existing types.
namespace Autodesk.Revit.DB
{
    public enum DuplicateTypeAction
    {
        UseDestinationTypes = 0,
    }
}
