using System.Drawing;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.MenuBuilder
{
    /// <summary>
    /// Puts a bitmap on a ribbon button as its large and small image. The images are WPF images,
    /// so where WPF is missing the button stays without them.
    /// </summary>
    public static class RibbonImages
    {
        public static void TrySet(RibbonButton button, Bitmap image)
        {
            if (image == null)
            {
                return;
            }
            try
            {
                Set(button, image);
            }
            catch (System.Exception)
            {
            }
        }

        public static void TrySet(RibbonItemData data, Bitmap image)
        {
            if (image == null)
            {
                return;
            }
            try
            {
                Set(data, image);
            }
            catch (System.Exception)
            {
            }
        }

        private static void Set(RibbonButton button, Bitmap image)
        {
            button.LargeImage = AlvoNo.Utilities.ImageUtils.BitmapToImageSource(image);
            button.Image = AlvoNo.Utilities.ImageUtils.BitmapToImageSource(image);
        }

        private static void Set(RibbonItemData data, Bitmap image)
        {
            data.LargeImage = AlvoNo.Utilities.ImageUtils.BitmapToImageSource(image);
            data.Image = AlvoNo.Utilities.ImageUtils.BitmapToImageSource(image);
        }
    }
}
