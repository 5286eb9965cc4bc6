using System.Windows;
using System.Windows.Controls;

namespace AlvoNo.Wpf.Controls.CustomControls.ToolTips;

/// <summary>
/// A tooltip with a bold title above its text.
/// </summary>
public class CustomTooltip : ToolTip
{
    public CustomTooltip(string title, string text)
    {
        var panel = new StackPanel();
        panel.Children.Add(new TextBlock { Text = title, FontWeight = FontWeights.Bold });
        panel.Children.Add(new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, MaxWidth = 300 });
        Content = panel;
    }
}
