using System.Windows.Controls;

namespace AlvoNo.Wpf.Styles.CustomTemplates.IconButtons;

/// <summary>
/// The button beside a path box that opens a browse dialog.
/// </summary>
public class BrowseIconButton : Button
{
}
