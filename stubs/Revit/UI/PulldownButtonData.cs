// Stand-in for Revit's Autodesk.Revit.UI.PulldownButtonData: a button that drops down other buttons.
namespace Autodesk.Revit.UI
{
    public class PulldownButtonData : RibbonItemData
    {
        public PulldownButtonData(string name, string text) : base(name, text) { }

        internal override RibbonItem Create() => new PulldownButton(this);
    }
}
