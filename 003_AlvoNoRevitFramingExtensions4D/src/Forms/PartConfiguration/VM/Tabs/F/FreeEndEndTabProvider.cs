/*
 * Sets up one tab on MouseMoveChangeImageTabBase. The constructor assigns a tag, a localized
 * caption, an image folder and a base image name, and calls SetDefaultImages only after all four
 * are set.
 */
using Ac.Mui;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.F
{
    public class FreeEndEndTabProvider : MouseMoveChangeImageTabBase
    {
        public FreeEndEndTabProvider()
        {
            TAG = "PartConnectionSettingsTab";
            DisplayName = Localization.GetString("globalCaptionFreeEndEndConnectionSheathing");
            // A WPF pack URI pointing into resources of this assembly; the trailing backslash
            // marks it as a folder, not a single image file.
            BaseImagePath = @"pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\EndConnection\Free-End-End-Outer-Inner\";
            BaseImageName = "EndConnectionTree_Tab4";
            SetDefaultImages();
        }

        public void RefreshTabImages(SheathingConfigurationVM settings)
        {
        }
    }
}
