/*
 * Configures a tab in the same pattern as the end-connection tabs, but takes its images from a
 * different resource folder. The caption comes from the localization table, and SetDefaultImages
 * runs last.
 */
using Ac.Mui;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.L
{
    public class LOuterCornerOuterTabProvider : MouseMoveChangeImageTabBase
    {
        public LOuterCornerOuterTabProvider()
        {
            TAG = "PartConnectionSettingsTab";
            DisplayName = Localization.GetString("globalCaptionOuterOutterSheating");
            BaseImagePath = @"pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\L\Outer-Corner-Outer-Sheating\";
            // Base names differ per provider (Tab1, Tab2, Tab4 and this Tab3), while each one also
            // gets its own resource folder.
            BaseImageName = "LConnectionTree_Tab3";
            SetDefaultImages();
        }

        public void RefreshTabImages(SheathingConfigurationVM settings)
        {
        }
    }
}
