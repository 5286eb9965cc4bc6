// Stand-in for Revit's Autodesk.Revit.UI.RibbonItemData: what an add-in hands the ribbon to make an item.
// Images are kept in object fields, so the class loads where WPF is missing.
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name, string text) { Name = name; Text = text; }

        public string Name { get; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }

        internal object ImageObject, LargeImageObject, ToolTipImageObject;
        public ImageSource Image { get => (ImageSource)ImageObject; set => ImageObject = value; }
        public ImageSource LargeImage { get => (ImageSource)LargeImageObject; set => LargeImageObject = value; }
        public ImageSource ToolTipImage { get => (ImageSource)ToolTipImageObject; set => ToolTipImageObject = value; }

        public void SetContextualHelp(ContextualHelp help) { }

        internal abstract RibbonItem Create();
    }
}
