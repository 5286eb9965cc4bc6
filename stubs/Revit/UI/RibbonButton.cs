// Stand-in for Revit's Autodesk.Revit.UI.RibbonButton: a ribbon item with images. The images are
// kept in object fields, so the class loads where WPF is missing (only the image accessors need it).
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    public class RibbonButton : RibbonItem
    {
        private object _image, _largeImage, _toolTipImage;

        internal RibbonButton(RibbonItemData data) : base(data)
        {
            _image = data.ImageObject;
            _largeImage = data.LargeImageObject;
            _toolTipImage = data.ToolTipImageObject;
        }

        public ImageSource Image { get => (ImageSource)_image; set => _image = value; }
        public ImageSource LargeImage { get => (ImageSource)_largeImage; set => _largeImage = value; }
        public ImageSource ToolTipImage { get => (ImageSource)_toolTipImage; set => _toolTipImage = value; }
    }
}
