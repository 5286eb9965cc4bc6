/*
 * Defines four CNC configuration tabs, for membrane nailing, position marking, pads and rotated
 * plates, on MouseMoveChangeImageTabBase. Each constructor sets a fixed tag, a caption from a
 * localization code with default text, the shared CNC image folder and its own image base name,
 * then calls SetDefaultImages. None of them sets a group-box caption. Each also has a
 * RefreshTabImages method that takes AdvancedConfigVM.
 */
using AlvoNo.Revit.FramingExtensions4D.Classes.Utils;


namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
	public class MembraneNailingConfigTab : MouseMoveChangeImageTabBase
	{
		public MembraneNailingConfigTab()
		{
			TAG = "MembraneNailingConfigTab";
			DisplayName = FramingLocalizationUtils.GetString("globalCaptionMembraneNailing", "Membrane Nailing");

			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
			BaseImageName = "MembraneNailing_Tab";

			SetDefaultImages();
		}
		public void RefreshTabImages(Classes.CNC.ExportConfig.AdvancedConfigVM settings)
		{
		}
	}

	public class NailersMarkingConfigTabProvider : MouseMoveChangeImageTabBase
	{
		public NailersMarkingConfigTabProvider()
		{
			// The tag drops the Provider suffix of the class name, so code that matches on it must
			// use NailersMarkingConfigTab.
			TAG = "NailersMarkingConfigTab";
			DisplayName = FramingLocalizationUtils.GetString("globalCaptionNailersMarking", "Position Marking");

			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
			BaseImageName = "NailersMarking_Tab";

			SetDefaultImages();
		}
		public void RefreshTabImages(Classes.CNC.ExportConfig.AdvancedConfigVM settings)
		{
		}
	}

	public class PadsNailingConfigTab : MouseMoveChangeImageTabBase
	{
		public PadsNailingConfigTab()
		{
			TAG = "PadsNailingConfigTab";
			// The image folder is assigned before the caption here, unlike the sibling tabs; as in
			// them, SetDefaultImages still comes only after both image properties are set.
			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";

			DisplayName = FramingLocalizationUtils.GetString("globalCaptionPadsConfigTab", "Pads");
			BaseImageName = "PadsNailing_Tab";

			SetDefaultImages();
		}
		public void RefreshTabImages(Classes.CNC.ExportConfig.AdvancedConfigVM settings)
		{
		}
	}

	public class RotatedPlatesNailingConfigTab : MouseMoveChangeImageTabBase
	{
		public RotatedPlatesNailingConfigTab()
		{
			TAG = "RotatedPlatesNailingConfigTab";
			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";

			DisplayName = FramingLocalizationUtils.GetString("globalCaptionRotatedPlatesConfigTab", "Rotated Plates");
			BaseImageName = "RotatedPlatesNailing_Tab";

			SetDefaultImages();
		}
		public void RefreshTabImages(Classes.CNC.ExportConfig.AdvancedConfigVM settings)
		{
		}
	}
}
