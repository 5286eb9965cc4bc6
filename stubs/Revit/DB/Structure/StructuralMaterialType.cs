// Stand-in for Revit's Autodesk.Revit.DB.Structure.StructuralMaterialType: what a structural family instance is made of.
namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralMaterialType
    {
        Undefined = 0,
        Steel = 1,
        Concrete = 2,
        Wood = 3,
        Other = 4,
        PrecastConcrete = 5,
    }
}
