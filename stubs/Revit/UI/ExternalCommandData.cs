// Stand-in for Revit's Autodesk.Revit.UI.ExternalCommandData: what a command gets from the host.
namespace Autodesk.Revit.UI
{
    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }
}
