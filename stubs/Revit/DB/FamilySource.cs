// Stand-in for Revit's Autodesk.Revit.DB.FamilySource: which copy of a shared family to keep.
namespace Autodesk.Revit.DB
{
    public enum FamilySource
    {
        Project = 0,
    }
}
