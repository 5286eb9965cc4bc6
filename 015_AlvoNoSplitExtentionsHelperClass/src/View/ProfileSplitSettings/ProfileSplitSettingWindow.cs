using System.Windows;
using System.Windows.Controls;
using AlvoNo.ElementExtentions;
using AlvoNo.SplitExtentions.Persistance;
using AlvoNo.SplitExtentions.Persistance.Providers;
using AlvoNo.SplitExtentions.Persistance.Providers.FloorHost;

namespace AlvoNo.SplitExtentions.View.ProfileSplitSettings
{
    /// <summary>
    /// The region split settings window: whether layout curves are family instances and, when
    /// shown, a button opening the panel split settings. OK saves the settings.
    /// </summary>
    public class ProfileSplitSettingWindow : Window
    {
        public ProfileSplitSettingWindow(DocumentContainer docH, MainLayoutSplitSettings settings, PanelWindowVisibility panelVisibility, PanelLayoutSplitSettingsProvider panelProvider, bool modifyMode)
        {
            var body = SettingsFormBuilder.Body(this, settings.WindowTitle);
            var useFamily = new CheckBox { Content = "Layout curves as family instances", IsChecked = settings.UseFamilyForLayoutCurves };
            body.Children.Add(useFamily);
            if (settings.IsVisibleButtonOpenPanelSplitSettings)
            {
                var panelButton = new Button { Content = settings.PanelWindowTitle ?? "Panel settings", Margin = new Thickness(0, 6, 0, 0) };
                panelButton.Click += (s, e) =>
                {
                    var panelSettings = panelProvider.Provide();
                    panelSettings.WindowTitle = settings.PanelWindowTitle;
                    new PanelSplitSettingWindow(docH, panelSettings, panelVisibility, false) { Owner = this }.ShowDialog();
                };
                body.Children.Add(panelButton);
            }
            SettingsFormBuilder.Buttons(this, body, () =>
            {
                settings.UseFamilyForLayoutCurves = useFamily.IsChecked == true;
                new MainLayoutSplitSettingsProvider(docH, new FloorDefaultMainLayoutSplitSettingsProvider(docH)).Save(settings);
                return true;
            });
        }

        public ProfileSplitVisibilitySettings VisibilitySettings { get; } = new ProfileSplitVisibilitySettings();
    }
}
