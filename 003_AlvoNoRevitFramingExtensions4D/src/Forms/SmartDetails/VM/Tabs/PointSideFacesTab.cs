/*
 * Same pattern as the end-faces tab: the constructor hands the weak add and remove callbacks and
 * guards to MouseMoveChangeImageTabBase, then sets this tab's own tag and image resource.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using AlvoNo.CommonControls.UI.TreeConfiguration.Classes;
using AlvoNo.Revit.FramingExtensions4D.Classes.Utils;
using AlvoNo.Wpf.Extensions.EventsHandlers.WeakAction;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class PointSideFacesTab: MouseMoveChangeImageTabBase
    {
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(IntPtr hObject);

        public PointSideFacesTab(WeakAction<TreeViewTabProviderWithAddRemove> addTabAction, WeakAction<TreeViewTabProviderWithAddRemove> removeTabAction, WeakFunc<bool> canAddTab, WeakFunc<bool> canRemoveTab) : base(addTabAction, removeTabAction, canAddTab, canRemoveTab)
        {
            // The tag string is distinct from the end-faces tab's tag.
            TAG = "PointSideFacesTab";
            // Only the base image name differs from the end-faces tab; the resource folder is the
            // same.
            TabInnerImage = $@"pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\{LocalizedFileNameProvider.GetLocalizedFileName("PointSideFacesTree_Tab1_2D_X.png")}";
        }
    }
}
