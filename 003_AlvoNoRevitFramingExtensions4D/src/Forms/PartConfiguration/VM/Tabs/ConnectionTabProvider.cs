/*
 * Configures a connection settings tab with a localized caption, an image folder and base image
 * name, then loads its default images. Refreshing from sheathing settings leaves them unchanged.
 */
using Ac.Mui;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs
{
    public class ConnectionTabProvider : MouseMoveChangeImageTabBase
    {
        public ConnectionTabProvider()
        {
            TAG = "PartConnectionSettingsTab";
            DisplayName = Localization.GetString("globalCaptionTConnectionInnerSheating");
            BaseImagePath =
              "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\T\\";
            BaseImageName = "TConnectionTree_Tab1";
            // Called last, so the image path and base name are already set when the default images
            // load.
            SetDefaultImages();
        }

        public  void RefreshTabImages(SheathingConfigurationVM settings)
        {
        }
    }
}
