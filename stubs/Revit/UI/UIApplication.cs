// Stand-in for Revit's Autodesk.Revit.UI.UIApplication: the running session with its active document.
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.UI
{
    public class UIApplication
    {
        public UIApplication(Application application) { Application = application; }

        public Application Application { get; }
        public UIDocument ActiveUIDocument { get; set; }
    }
}
