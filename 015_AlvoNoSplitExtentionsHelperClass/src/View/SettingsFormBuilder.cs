using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace AlvoNo.SplitExtentions.View
{
    /// <summary>
    /// Builds the plain settings windows of layouts in code: labelled fields and OK/Cancel.
    /// </summary>
    internal static class SettingsFormBuilder
    {
        public static StackPanel Body(Window window, string title)
        {
            window.Title = title ?? string.Empty;
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.ResizeMode = ResizeMode.NoResize;
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            var body = new StackPanel { Margin = new Thickness(10), MinWidth = 260 };
            window.Content = body;
            return body;
        }

        /// <summary>
        /// A labelled field holding a length in millimetres.
        /// </summary>
        public static TextBox LengthField(StackPanel body, string label, double feet)
        {
            body.Children.Add(new TextBlock { Text = label, Margin = new Thickness(0, 4, 0, 0) });
            var box = new TextBox { Text = (feet * 304.8).ToString("0.##", CultureInfo.InvariantCulture) };
            body.Children.Add(box);
            return box;
        }

        public static double ReadLength(TextBox box, double fallbackFeet)
        {
            return double.TryParse(box.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out var mm) && mm > 0 ? mm / 304.8 : fallbackFeet;
        }

        public static void Buttons(Window window, StackPanel body, Func<bool> onOk)
        {
            var row = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 10, 0, 0) };
            var ok = new Button { Content = Ac.Mui.Localization.GetString("buttonOk", "OK"), MinWidth = 80, IsDefault = true, Margin = new Thickness(0, 0, 5, 0) };
            var cancel = new Button { Content = Ac.Mui.Localization.GetString("buttonCancel", "Cancel"), MinWidth = 80, IsCancel = true };
            ok.Click += (s, e) =>
            {
                if (onOk())
                {
                    window.DialogResult = true;
                }
            };
            row.Children.Add(ok);
            row.Children.Add(cancel);
            body.Children.Add(row);
        }
    }
}
