/*
 * Defines two element identification tabs that, when constructed, set the same tag, the same
 * localized caption and the CNC_Mark_Tab image base before calling SetDefaultImages, so both look
 * alike. They differ only in the settings type their RefreshTabImages accepts, and neither sets a
 * group-box caption.
 */
using AlvoNo.Revit.FramingExtensions4D.Classes.Utils;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
	public class ElementIdNameConfigTab : MouseMoveChangeImageTabBase
	{
		public ElementIdNameConfigTab()
		{
			TAG = "ElementIdNameConfigTab";
			DisplayName = FramingLocalizationUtils.GetString("globalCaptionElementIdentification", "Element Identification");

			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
			BaseImageName = "CNC_Mark_Tab";

			SetDefaultImages();
		}
		public void RefreshTabImages(SheathingConfigurationVM settings)
		{
		}
	}

	public class ElementNamingConfigTab : MouseMoveChangeImageTabBase
	{
		public ElementNamingConfigTab()
		{
			TAG = "ElementIdNameConfigTab";
			DisplayName = FramingLocalizationUtils.GetString("globalCaptionElementIdentification", "Element Identification");

			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
			BaseImageName = "CNC_Mark_Tab";

			SetDefaultImages();
		}
		public void RefreshTabImages(Classes.CNC.ExportConfig.AdvancedConfigVM settings)
		{
		}
	}

}
