namespace AlvoNo.CommonControls.UI.TreeConfiguration.Classes;

/// <summary>
/// Which advanced export settings a tree node shows.
/// </summary>
public class AdvancedExportSettingsVisibility
{
}
