using AlvoNo.CommonControls.UI.TreeConfiguration.Classes;
using AlvoNo.Wpf.Extensions.EventsHandlers.WeakAction;

namespace AlvoNo.Revit.FramingExtensions4D.Forms
{
    /// <summary>
    /// A tab whose picture is chosen from a folder (BaseImagePath) and a name (BaseImageName).
    /// </summary>
    public class MouseMoveChangeImageTabBase : TreeViewTabProviderWithAddRemove
    {
        public MouseMoveChangeImageTabBase()
            : base(null, null)
        {
        }

        public MouseMoveChangeImageTabBase(WeakAction<TreeViewTabProviderWithAddRemove> addTabAction, WeakAction<TreeViewTabProviderWithAddRemove> removeTabAction, WeakFunc<bool> canAddTab, WeakFunc<bool> canRemoveTab)
            : base(addTabAction, removeTabAction)
        {
        }

        public string BaseImagePath { get; set; }

        public string BaseImageName { get; set; }

        /// <summary>
        /// Shows the tab's plain (2D) picture: BaseImagePath + BaseImageName + "_2D.png".
        /// </summary>
        public void SetDefaultImages()
        {
            TabInnerImage = BaseImagePath + BaseImageName + "_2D.png";
        }
    }
}
