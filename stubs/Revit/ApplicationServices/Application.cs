// Stand-in for Revit's Autodesk.Revit.ApplicationServices.Application: the session's settings.
namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        public string VersionNumber { get; set; } = "2024";
        public string VersionName { get; set; } = "Autodesk Revit 2024";
        public string Username { get; set; } = "user";

        public double ShortCurveTolerance => 1.0 / 256;
        public event System.EventHandler<Autodesk.Revit.DB.Events.DocumentClosingEventArgs> DocumentClosing;
        public event System.EventHandler<Autodesk.Revit.DB.Events.DocumentClosedEventArgs> DocumentClosed;
        public ProductType Product { get; set; } = ProductType.Architecture;
    }
}
