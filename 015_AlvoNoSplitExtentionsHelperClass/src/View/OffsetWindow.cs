using System.Windows;
using AlvoNo.ElementExtentions;
using AlvoNo.SplitExtentions.Persistance;
using AlvoNo.SplitExtentions.Persistance.Providers;

namespace AlvoNo.SplitExtentions.View
{
    /// <summary>
    /// Asks for the offset of a split by offset; it must be less than the panel's width. OK saves it.
    /// </summary>
    public class OffsetWindow : Window
    {
        public OffsetWindow(DocumentContainer docH, OffsetSplitSettings settings, double panelWidth)
        {
            OffsetS = settings;
            var body = SettingsFormBuilder.Body(this, Ac.Mui.Localization.GetString("cSplitPanelByFirstToSecondWithOffset", "Split by offset"));
            var offset = SettingsFormBuilder.LengthField(body, "Offset (mm)", settings.Offset);
            SettingsFormBuilder.Buttons(this, body, () =>
            {
                var value = SettingsFormBuilder.ReadLength(offset, settings.Offset);
                if (value >= panelWidth)
                {
                    return false;
                }
                OffsetS.Offset = value;
                new OffsetSplitSettingsProvider(docH).Save(OffsetS);
                return true;
            });
        }

        public OffsetSplitSettings OffsetS { get; private set; }
    }
}
