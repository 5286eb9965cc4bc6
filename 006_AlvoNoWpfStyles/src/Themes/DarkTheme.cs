namespace AlvoNo.Wpf.Styles;

/// <summary>
/// Resources of one theme, registered by AvailableThemeResources.
/// </summary>
class DarkTheme : IThemeResources
{
}
