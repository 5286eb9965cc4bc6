using System.Drawing;
using Ac.Products;
using Autodesk.Revit.UI;

namespace AlvoNo.FloorPanelLayout
{
    /// <summary>
    /// This add-in's component of the installed package and its ribbon icons.
    /// </summary>
    internal static class CurrentComponent
    {
        public static Component Component => Ac.Products.Application.CurrentPackage.GetComponent(CurrentComponentId.Id);

        public static InstalledComponent InstalledComponent => Ac.Products.Application.CurrentPackage.GetInstalledComponent(CurrentComponentId.Id);

        public static void SetBitmapForPushData(PushButtonData data, Bitmap bitmap)
        {
            AlvoNo.Revit.MenuBuilder.RibbonImages.TrySet(data, bitmap);
        }

        /// <summary>
        /// The main button shows the update icon when a newer build is known.
        /// </summary>
        public static void SetBitmapForMainPushData(PushButtonData data, Bitmap bitmap, bool updateAvailable)
        {
            AlvoNo.Revit.MenuBuilder.RibbonImages.TrySet(data, updateAvailable ? Properties.Resources.RecommendedUpdate32 : bitmap);
        }
    }
}
