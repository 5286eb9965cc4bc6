/*
 * Sets up an L-connection tab with a localized caption, a resource image folder and base image
 * name, then loads its default images. Its refresh method changes nothing.
 */
using Ac.Mui;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.L
{
    public class LInnerCornerInnerTabProvider : MouseMoveChangeImageTabBase
    {
        public LInnerCornerInnerTabProvider()
        {
            // All five tabs here share this tag, so it does not tell them apart.
            TAG = "PartConnectionSettingsTab";
            DisplayName = Localization.GetString("globalCaptionInnerInnerSheating");
            BaseImagePath =
              "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\L\\Inner-Corner-Inner-Sheating\\";
            BaseImageName = "LConnectionTree_Tab2";
            // Called last, once the image path and base name are set.
            SetDefaultImages();
        }

        public  void RefreshTabImages(SheathingConfigurationVM settings)
        {
        }
    }
}
