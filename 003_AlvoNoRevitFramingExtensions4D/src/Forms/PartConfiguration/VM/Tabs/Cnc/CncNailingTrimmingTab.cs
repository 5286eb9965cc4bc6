/*
 * Defines three CNC nailing tabs on MouseMoveChangeImageTabBase, whose constructors set a tag, a
 * localized display caption and group-box caption, and an image folder and base name before
 * calling SetDefaultImages. All three use the same image folder and base name, so they differ only
 * in tag and captions. The two sheathing tabs take their localization codes and default texts from
 * the caller, while CncNailingTab uses one fixed code for both captions and passes no default.
 */
using Autodesk.Revit.UI;
using AlvoNo.Revit.FramingExtensions4D.Classes.Utils;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
	public class CncNailingTab : MouseMoveChangeImageTabBase
	{
		public CncNailingTab()
		{
			TAG = "CncNailingTab";
			DisplayName = FramingLocalizationUtils.GetString("globalCaptionSheathingCncNailing");
			GroupBoxDisplayName = FramingLocalizationUtils.GetString("globalCaptionSheathingCncNailing");
			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
			BaseImageName = "CNC_Nailing_Tab1";

			// Called after BaseImagePath and BaseImageName are assigned, the same order
			// TreeConfigTabBuilder.Build follows.
			SetDefaultImages();
		}
	}

	public class InteriorSheatingNailingTab : MouseMoveChangeImageTabBase
	{
		public InteriorSheatingNailingTab(string displayNameMlCode, string displayNameDefault, string groupBoxNameMlCode, string groupBoxNameDefault)
		{
			TAG = "InteriorSheatingNailingTab";
			// Both captions come from codes and default texts given by whoever creates the tab, so
			// one class serves different callers.
			DisplayName = FramingLocalizationUtils.GetString(displayNameMlCode, displayNameDefault);
			GroupBoxDisplayName = FramingLocalizationUtils.GetString(groupBoxNameMlCode, groupBoxNameDefault);
			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
			BaseImageName = "CNC_Nailing_Tab1";

			SetDefaultImages();
		}
		public void RefreshTabImages(Classes.CNC.ExportConfig.AdvancedConfigVM settings)
		{
		}
	}

	public class ExteriorSheatingNailingTab : MouseMoveChangeImageTabBase
	{
		public ExteriorSheatingNailingTab(string displayNameMlCode, string displayNameDefault, string groupBoxNameMlCode, string groupBoxNameDefault)
		{
			TAG = "ExteriorSheatingNailingTab";
			DisplayName = FramingLocalizationUtils.GetString(displayNameMlCode, displayNameDefault);
			GroupBoxDisplayName = FramingLocalizationUtils.GetString(groupBoxNameMlCode, groupBoxNameDefault);
			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\CNC\\";
			BaseImageName = "CNC_Nailing_Tab1";

			SetDefaultImages();
		}
		public void RefreshTabImages(Classes.CNC.ExportConfig.AdvancedConfigVM settings)
		{
		}
	}
}
