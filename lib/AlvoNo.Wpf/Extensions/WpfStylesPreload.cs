namespace AlvoNo.Wpf.Extensions;

/// <summary>
/// Constructed by Preloader.Load so that this library is loaded before its first window.
/// </summary>
public class WpfStylesPreload
{
}
