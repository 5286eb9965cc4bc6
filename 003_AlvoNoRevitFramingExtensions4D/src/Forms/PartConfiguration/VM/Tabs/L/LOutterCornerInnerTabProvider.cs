/*
 * Sets up an L-connection tab with a localized caption, a resource image folder and base image
 * name, then loads its default images. Its refresh method changes nothing.
 */
using Ac.Mui;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.L
{
    public class LOutterCornerInnerTabProvider : MouseMoveChangeImageTabBase
    {
        public LOutterCornerInnerTabProvider()
        {
            TAG = "PartConnectionSettingsTab";
            DisplayName = Localization.GetString("globalCaptionOuterInnerSheating");
            BaseImagePath =
              "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\L\\Outer-Corner-Inner-Sheating\\";
            BaseImageName = "LConnectionTree_Tab1";
            // Called last, once the image path and base name are set.
            SetDefaultImages();
        }

        /// <summary>
        /// Takes the sheathing settings but leaves the images set in the constructor unchanged.
        /// </summary>
        public  void RefreshTabImages(SheathingConfigurationVM settings)
        {
        }
    }
}
