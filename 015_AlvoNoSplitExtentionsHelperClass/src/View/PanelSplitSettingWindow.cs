using System.Windows;
using System.Windows.Controls;
using AlvoNo.ElementExtentions;
using AlvoNo.SplitExtentions.Enums;
using AlvoNo.SplitExtentions.Persistance;

namespace AlvoNo.SplitExtentions.View
{
    /// <summary>
    /// The panel split settings window: spacing kind, panel width, maximal width and first panel
    /// width; OK keeps the values in the settings and, unless it edits one region, saves them.
    /// </summary>
    public class PanelSplitSettingWindow : Window
    {
        public PanelSplitSettingWindow(DocumentContainer docH, PanelLayoutSplitSettings settings, PanelWindowVisibility visibility, bool modifyMode)
        {
            Settings = settings;
            var body = SettingsFormBuilder.Body(this, settings.WindowTitle);
            var divide = new CheckBox { Content = "Divide into equal panels", IsChecked = settings.StudSpacingType == SpacingType.Divide, Visibility = visibility.SpacingTypeVisible ? Visibility.Visible : Visibility.Collapsed };
            body.Children.Add(divide);
            var spacing = SettingsFormBuilder.LengthField(body, "Panel width (mm)", settings.StudSpacing);
            var maxSpacing = SettingsFormBuilder.LengthField(body, "Maximal panel width (mm)", settings.MaxStudSpacing);
            var first = SettingsFormBuilder.LengthField(body, "First panel width (mm)", settings.Spacing);
            SettingsFormBuilder.Buttons(this, body, () =>
            {
                settings.StudSpacingType = divide.IsChecked == true ? SpacingType.Divide : SpacingType.Max;
                settings.StudSpacing = SettingsFormBuilder.ReadLength(spacing, settings.StudSpacing);
                settings.MaxStudSpacing = SettingsFormBuilder.ReadLength(maxSpacing, settings.MaxStudSpacing);
                settings.Spacing = SettingsFormBuilder.ReadLength(first, 0);
                if (!modifyMode)
                {
                    new Persistance.Providers.PanelLayoutSplitSettingsProvider(docH).Save(settings);
                }
                return true;
            });
        }

        public PanelLayoutSplitSettings Settings { get; }

        /// <summary>
        /// Shows the window for one region's panel settings; the changed settings, or null when cancelled.
        /// </summary>
        public static PanelLayoutSplitSettings ShowForMainPanel(DocumentContainer docH, PanelLayoutSplitSettings settings, PanelWindowVisibility visibility)
        {
            var window = new PanelSplitSettingWindow(docH, settings, visibility, true);
            return window.ShowDialog() == true ? window.Settings : null;
        }
    }
}
