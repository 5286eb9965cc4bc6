// Stand-in for Revit's Autodesk.Revit.ApplicationServices.Application: the session's settings.
namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        public string VersionNumber { get; set; } = "2024";
        public string VersionName { get; set; } = "Autodesk Revit 2024";
        public string Username { get; set; } = "user";
        public ProductType Product { get; set; } = ProductType.Architecture;
    }
}
