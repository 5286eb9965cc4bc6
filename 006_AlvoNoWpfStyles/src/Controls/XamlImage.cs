using System.Windows.Controls;

namespace AlvoNo.Wpf.Styles.Controls;

/// <summary>
/// An icon drawn by its template, which is set from a theme resource.
/// </summary>
public class XamlImage : Control
{
}
