/*
 * Configures a free-end connection tab with a localized caption, an image folder and base image
 * name, then loads its default images. Refreshing from sheathing settings changes nothing.
 */
namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs
{
    public class FreeEndStartTabProvider : MouseMoveChangeImageTabBase
    {
        public FreeEndStartTabProvider()
        {
            TAG = "PartConnectionSettingsTab";
            // Unlike the other tabs here, this caption comes from the framing localization helper,
            // not Ac.Mui.
            DisplayName = Classes.Utils.FramingLocalizationUtils.GetString("globalCaptionFreeEndConnectionSheathing");
            BaseImagePath =
              "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\EndConnection\\Free-End-Outer-Inner\\";
            BaseImageName = "EndConnectionTree_Tab3";
            // Comes after the path and name assignments, so both are set when the images load.
            SetDefaultImages();
        }

        public  void RefreshTabImages(SheathingConfigurationVM settings)
        {
        }
    }
}
