/*
 * Defines the sheathing nesting tab on the plain TreeViewTabProviderBase rather than the
 * image-swapping base, so it sets only a tag and two captions, each localized from a code and
 * default text given by the caller.
 */
using AlvoNo.CommonControls.UI.TreeConfiguration.Classes;
using AlvoNo.Revit.FramingExtensions4D.Classes.Utils;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc
{
	public class SheathingNestingConfigTab : TreeViewTabProviderBase
	{
		public SheathingNestingConfigTab(string displayNameMlCode, string displayNameDefault, string groupBoxNameMlCode, string groupBoxNameDefault)
		{
			TAG = "SheathingNestingTab";
			DisplayName = FramingLocalizationUtils.GetString(displayNameMlCode, displayNameDefault);
			GroupBoxDisplayName = FramingLocalizationUtils.GetString(groupBoxNameMlCode, groupBoxNameDefault);
		}
	}
}
