namespace AlvoNo.Wpf.Styles;

/// <summary>
/// The resources of one theme.
/// </summary>
interface IThemeResources
{
}
