/*
 * Defines the siding trimming CNC tab, whose constructor sets its tag, a caption from a
 * localization code and default text, and the shared CNC image folder with its own base name, then
 * calls SetDefaultImages.
 */
using AlvoNo.Revit.FramingExtensions4D.Classes.Utils;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
	public class SidingTrimmingConfigTab : MouseMoveChangeImageTabBase
	{
		public SidingTrimmingConfigTab()
		{
			TAG = "SidingTrimmingConfigTab";
			DisplayName = FramingLocalizationUtils.GetString("globalCaptionSidingTrimming", "Siding Trimming");
			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
			BaseImageName = "SidingTrimming_Tab";

			SetDefaultImages();
		}

		public void RefreshTabImages(Classes.CNC.ExportConfig.AdvancedConfigVM settings)
		{
		}
	}
}
