// Stand-in for Revit's Autodesk.Revit.UI.ContextualHelp: where F1 on a ribbon item leads.
namespace Autodesk.Revit.UI
{
    public enum ContextualHelpType { Url = 1, ChmFile = 2 }

    public class ContextualHelp
    {
        public ContextualHelp(ContextualHelpType type, string path) { }
    }
}
