/*
 * Defines inner and outer tab pairs for four sheathing layout settings: additional opening offset,
 * division profile, layout and mark. Each class sets a tag shared with its pair and a caption from
 * the inner or outer sheathing localization code. It also sets the SheathingLayout image folder
 * and a base image name, which is Tab1 for inner tabs and Tab2 for outer ones, then calls
 * SetDefaultImages. The tag therefore identifies the setting group, while the caption and image
 * tell inner from outer. Each class also has a RefreshTabImages that takes
 * SheathingConfigurationVM.
 */
using AlvoNo.Revit.FramingExtensions4D.Classes.Utils;

using System.Windows;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Layout
{
	public class AdditionalOpeningOffsetInnerTabProvider : MouseMoveChangeImageTabBase
	{
		public AdditionalOpeningOffsetInnerTabProvider()
		{
			// Shared with AdditionalOpeningOffsetOutterTabProvider, so the tag alone can't tell
			// the two apart.
			TAG = "AdditionalOpeningOffsetTab";
			// Uses the single-argument GetString, unlike most CNC tabs, so no default caption is
			// passed.
			DisplayName = FramingLocalizationUtils.GetString("globalCaptionInnerSheating");

			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\SheathingLayout\\";
			BaseImageName = "Sheathing_LayoutTree_Tab1";

			SetDefaultImages();
		}
		public void RefreshTabImages(SheathingConfigurationVM settings)
		{
		}
	}
	public class AdditionalOpeningOffsetOutterTabProvider : MouseMoveChangeImageTabBase
	{
		public AdditionalOpeningOffsetOutterTabProvider()
		{
			TAG = "AdditionalOpeningOffsetTab";
			DisplayName = FramingLocalizationUtils.GetString("globalCaptionOuterSheating");
			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\SheathingLayout\\";
			// Tab2 marks the outer tab of each pair, and the inner tabs use Tab1.
			BaseImageName = "Sheathing_LayoutTree_Tab2";

			SetDefaultImages();
		}
		public void RefreshTabImages(SheathingConfigurationVM settings)
		{
		}

	}
	public class DivisionProfileInnerTabProvider : MouseMoveChangeImageTabBase
	{
		public DivisionProfileInnerTabProvider()
		{
			// Same tag as DivisionProfileOuterTabProvider; only the caption and image differ.
			TAG = "DivisionProfileTab";
			DisplayName = FramingLocalizationUtils.GetString("globalCaptionInnerSheating");
			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\SheathingLayout\\";
			BaseImageName = "Sheathing_LayoutTree_Tab1";
			SetDefaultImages();
		}
		public void RefreshTabImages(SheathingConfigurationVM settings)
		{
		}
	}

	public class DivisionProfileOuterTabProvider : MouseMoveChangeImageTabBase
	{
		public DivisionProfileOuterTabProvider()
		{
			TAG = "DivisionProfileTab";
			DisplayName = FramingLocalizationUtils.GetString("globalCaptionOuterSheating");
			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\SheathingLayout\\";
			BaseImageName = "Sheathing_LayoutTree_Tab2";
			SetDefaultImages();
		}
		public void RefreshTabImages(SheathingConfigurationVM settings)
		{
		}
	}
	public class SheatingLayoutInnerTabProvider : MouseMoveChangeImageTabBase
	{
		public SheatingLayoutInnerTabProvider()
		{
			// The tag spells Sheathing in full, unlike the class name, so matching code must use
			// SheathingLayoutTab.
			TAG = "SheathingLayoutTab";
			DisplayName = FramingLocalizationUtils.GetString("globalCaptionInnerSheating");
			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\SheathingLayout\\";
			BaseImageName = "Sheathing_LayoutTree_Tab1";
			SetDefaultImages();
		}
		public void RefreshTabImages(SheathingConfigurationVM settings)
		{
		}
	}

	public class SheatingLayoutOuterTabProvider : MouseMoveChangeImageTabBase
	{
		public SheatingLayoutOuterTabProvider()
		{
			TAG = "SheathingLayoutTab";
			DisplayName = FramingLocalizationUtils.GetString("globalCaptionOuterSheating");
			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\SheathingLayout\\";
			BaseImageName = "Sheathing_LayoutTree_Tab2";
			SetDefaultImages();
		}
		public void RefreshTabImages(SheathingConfigurationVM settings)
		{
		}
	}
	public class SheatingMarkInnerTabProvider : MouseMoveChangeImageTabBase
	{
		public SheatingMarkInnerTabProvider()
		{
			// The tag keeps the class's Sheating spelling and is shared with
			// SheatingMarkOuterTabProvider.
			TAG = "SheatingMarkTab";
			DisplayName = FramingLocalizationUtils.GetString("globalCaptionInnerSheating");
			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\SheathingLayout\\";
			BaseImageName = "Sheathing_LayoutTree_Tab1";
			SetDefaultImages();
		}
		public void RefreshTabImages(SheathingConfigurationVM settings)
		{
		}
	}

	public class SheatingMarkOuterTabProvider : MouseMoveChangeImageTabBase
	{
		public SheatingMarkOuterTabProvider()
		{
			// Outer counterpart of SheatingMarkInnerTabProvider, with the same tag but the outer
			// caption and Tab2 image.
			TAG = "SheatingMarkTab";
			DisplayName = FramingLocalizationUtils.GetString("globalCaptionOuterSheating");
			BaseImagePath = "pack://application:,,,/AlvoNo.Revit.FramingExtensions4D;component\\Forms\\PartConfiguration\\Resources\\Images\\Tabs\\SheathingLayout\\";
			BaseImageName = "Sheathing_LayoutTree_Tab2";
			SetDefaultImages();
		}
		public void RefreshTabImages(SheathingConfigurationVM settings)
		{
		}
	}
}
