// Stand-in for Revit's Autodesk.Revit.UI.RibbonItem: a button or other item the add-in put on a panel.
namespace Autodesk.Revit.UI
{
    public class RibbonItem
    {
        internal RibbonItem(RibbonItemData data)
        {
            Name = data.Name;
            ItemText = data.Text;
            ToolTip = data.ToolTip;
            LongDescription = data.LongDescription;
        }

        public string Name { get; }
        public string ItemText { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;

        public void SetContextualHelp(ContextualHelp help) { }
    }
}
