// Stand-in for Revit's Autodesk.Revit.ApplicationServices.ProductType: which Revit product runs.
namespace Autodesk.Revit.ApplicationServices
{
    public enum ProductType
    {
        MEP = 2,
        Architecture = 3,
        BDS = 6,
        ImageEditor = 7,
        Automation = 8,
    }
}
