using System.Windows;

namespace AlvoNo.HelpWindow.ToolTipModlessWindow;

/// <summary>
/// Base of the windows that show their help in a modeless tool-tip window; LoadFamiliesWindow uses
/// nothing beyond Window.
/// </summary>
public class HelpWindowBase : Window
{
}
