using System.Drawing;
using System.Windows.Forms;

namespace AlvoNo.Wpf.Controls;

/// <summary>
/// One entry of a grid's colour legend: a swatch of the colour and what it marks.
/// </summary>
public class ColorValue : UserControl
{
    public ColorValue(Color color, string text, string toolTip)
    {
        var swatch = new Panel() { Name = "panelColor", BackColor = color, Width = 16, Height = 16, BorderStyle = BorderStyle.FixedSingle, Dock = DockStyle.Left };
        var label = new Label() { Name = "labelValue", Text = text, AutoSize = true, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        Controls.Add(label);
        Controls.Add(swatch);
        Height = 20;
        AutoSize = true;
        if (!string.IsNullOrEmpty(toolTip))
        {
            new ToolTip().SetToolTip(label, toolTip);
        }
    }
}
