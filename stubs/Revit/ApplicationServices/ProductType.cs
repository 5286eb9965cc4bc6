// Stand-in for Revit's Autodesk.Revit.ApplicationServices.ProductType: which Revit product runs.
namespace Autodesk.Revit.ApplicationServices
{
    public enum ProductType
    {
        Unknown = 0,
        Revit = 1,
        MEP = 2,
        Architecture = 3,
        Structure = 4,
        LT = 5,
        BDS = 6,
        ImageEditor = 7,
        Automation = 8,
    }
}
