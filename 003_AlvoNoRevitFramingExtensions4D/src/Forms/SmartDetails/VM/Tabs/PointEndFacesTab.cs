/*
 * Builds a tab view model on MouseMoveChangeImageTabBase: the constructor hands the weak add and
 * remove actions and their guard functions to the base, then sets an identifying tag and the pack
 * URI of the tab's image.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using AlvoNo.CommonControls.UI.TreeConfiguration.Classes;
using AlvoNo.Revit.FramingDimensioning.Classes;
using AlvoNo.Revit.FramingExtensions4D.Classes.Utils;
using AlvoNo.Wpf.Extensions.EventsHandlers.WeakAction;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs
{
    public class PointEndFacesTab: MouseMoveChangeImageTabBase
    {
        /// <summary>
        /// Imports the GDI DeleteObject function, which frees a GDI object handle and returns false
        /// if the handle is not valid.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(IntPtr hObject);

        public PointEndFacesTab(WeakAction<TreeViewTabProviderWithAddRemove> addTabAction, WeakAction<TreeViewTabProviderWithAddRemove> removeTabAction, WeakFunc<bool> canAddTab, WeakFunc<bool> canRemoveTab) : base(addTabAction, removeTabAction, canAddTab, canRemoveTab)
        {
            TAG = "PointEndFacesTab";

            // The pack URI points at a resource compiled into this assembly;
            // LocalizedFileNameProvider picks the file name from the given base name.
            TabInnerImage = $@"pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\Forms\SmartDetails\Resources\Images\Tabs\{LocalizedFileNameProvider.GetLocalizedFileName("PointEndFacesTree_Tab1_2D_X.png")}";
        }
    }
}
