// Stand-in for Revit's Autodesk.Revit.UI.RibbonItemData: what an add-in hands the ribbon to make an item.
namespace Autodesk.Revit.UI
{
    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name, string text) { Name = name; Text = text; }

        public string Name { get; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        public ContextualHelp ContextualHelp { get; private set; }

        public void SetContextualHelp(ContextualHelp help) => ContextualHelp = help;
        public ContextualHelp GetContextualHelp() => ContextualHelp;

        internal abstract RibbonItem Create();
    }
}
