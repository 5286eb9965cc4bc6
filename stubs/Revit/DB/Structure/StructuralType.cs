// Stand-in for Revit's Autodesk.Revit.DB.Structure.StructuralType: how a family instance acts structurally.
namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType
    {
        NonStructural = 0,
    }
}
