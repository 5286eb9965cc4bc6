/*
 * Sets up an L-connection tab with a localized caption, a resource image folder and base image
 * name, then loads its default images. Its refresh method changes nothing.
 */
using Ac.Mui;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.L
{
    public class LInnerCornerOuterTabProvider : MouseMoveChangeImageTabBase
    {
        public LInnerCornerOuterTabProvider()
        {
            TAG = "PartConnectionSettingsTab";
            DisplayName = Localization.GetString("globalCaptionInnerOuterSheating");
            BaseImagePath =
              "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\L\\Inner-Corner-Outer-Sheating\\";
            // The image name suffix differs from the folder order, so the name is set separately
            // from the path.
            BaseImageName = "LConnectionTree_Tab4";
            // Called last, once the image path and base name are set.
            SetDefaultImages();
        }

        public  void RefreshTabImages(SheathingConfigurationVM settings)
        {
        }
    }
}
