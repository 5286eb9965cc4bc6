using System;
using AlvoNo.SplitExtentions.Persistance;
using AlvoNo.SplitExtentions.Persistance.Providers;
using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.Tests.FloorPanelLayout
{
    /// <summary>
    /// Saved panel split settings for a test (maximal panel width in metres), removed afterwards so
    /// later tests find the defaults. Tests sharing the settings files run one after another.
    /// </summary>
    internal sealed class PanelSettingsScope : IDisposable
    {
        public const string Collection = "FloorPanelLayout settings files";

        public PanelSettingsScope(double maxWidthMetres) => Set(maxWidthMetres);

        public void Set(double maxWidthMetres) =>
            new PanelLayoutSplitSettingsProvider(null).Save(new PanelLayoutSplitSettings { MaxStudSpacing = maxWidthMetres * 1000 / 304.8 });

        public void Dispose()
        {
            ApplicationData.DeleteFile("PanelLayoutSplitSettings.xml");
            ApplicationData.DeleteFile("OffsetSplitSettings.xml");
        }
    }
}
