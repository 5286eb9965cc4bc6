using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlvoNo.Common.Excecutors.AppDomainBasedStatic;
using AlvoNo.CommonControls.UI;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.FloorPanelLayout.Common;
using AlvoNo.SplitExtentions.Enums;
using AlvoNo.SplitExtentions.Persistance;
using AlvoNo.SplitExtentions.Persistance.Providers;
using AlvoNo.SplitExtentions.Persistance.Providers.FloorHost;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Xunit;
using Result = Autodesk.Revit.UI.Result;

namespace AlvoNo.Tests.FloorPanelLayout
{
    /// <summary>
    /// The settings the settings windows load and save (the windows are WPF), the path
    /// configuration dialog, and the queue palette items run their commands through.
    /// </summary>
    [Collection(PanelSettingsScope.Collection)]
    public class SettingsJobTests
    {
        [Fact]
        public void MainSplitSettings_AreTheFloorDefaultsUntilSaved()
        {
            var provider = new MainLayoutSplitSettingsProvider(null, new FloorDefaultMainLayoutSplitSettingsProvider(null));
            try
            {
                Assert.Equal(LayerType.Shell, provider.Provide().LayoutLayer);
                provider.Save(new MainLayoutSplitSettings { LayoutLayer = LayerType.TopUnderFinish, UseFamilyForLayoutCurves = true });

                var saved = provider.Provide();
                Assert.Equal(LayerType.TopUnderFinish, saved.LayoutLayer);
                Assert.True(saved.UseFamilyForLayoutCurves);
            }
            finally
            {
                ApplicationData.DeleteFile("MainLayoutSplitSettings.xml");
            }
        }

        [Fact]
        public void PanelSplitSettings_SavedValuesAreWhatTheRepositoryOpens()
        {
            using (new PanelSettingsScope(6))
            {
                new PanelLayoutSplitSettingsProvider(null).Save(new PanelLayoutSplitSettings { StudSpacingType = SpacingType.Divide, StudSpacing = 2, Spacing = 0.5 });

                var model = new SupportModel();
                var opened = new FloorSplitSettingFactory(new DocumentContainer(model.UiApp, false, true)).Provide().Open().PanelSplit;
                Assert.Equal(SpacingType.Divide, opened.StudSpacingType);
                Assert.Equal(2, opened.GetPanelWidth());
                Assert.Equal(0.5, opened.Spacing);
            }
        }

        [Fact]
        public void PanelSettings_AreSavedPerUnitSystem()
        {
            try
            {
                var metric = PanelSettings.Open(DisplayUnit.METRIC);
                metric.PrecastFloorType = "Hollow core 200";
                metric.ConcreteCantileverTopGeneral = 0.25;
                metric.Save();

                Assert.Equal("Hollow core 200", PanelSettings.Open(DisplayUnit.METRIC).PrecastFloorType);
                Assert.Equal(0.25, PanelSettings.Open(DisplayUnit.METRIC).ConcreteCantileverTopGeneral);
                Assert.Equal(string.Empty, PanelSettings.Open(DisplayUnit.IMPERIAL).PrecastFloorType);
            }
            finally
            {
                ApplicationData.DeleteFile("FloorPanelSettingsMetric.xml");
            }
        }

        [Fact]
        public void PathConfiguration_StoresTheChosenFolderForTheJobsThatReadIt()
        {
            var folder = Path.Combine(Path.GetTempPath(), "AlvoNoLibrary");
            void Choose(object sender, System.EventArgs e)
            {
                var form = Application.OpenForms.OfType<ConfigurePathsForm>().FirstOrDefault();
                if (form == null || !form.Visible) return;
                Application.Idle -= Choose;
                form.Controls["textBoxPersonalPath"].Text = folder;
                ((Button)form.Controls["buttonOk"]).PerformClick();
            }
            var model = new SupportModel();
            Application.Idle += Choose;
            try
            {
                Assert.Equal(Result.Succeeded, model.Run("cPathConfiguration"));

                Assert.Equal(folder, HelperUtils.GetConfigPathsSettings(new DocumentContainer(model.UiApp, false, true)).GetPath());
            }
            finally
            {
                Application.Idle -= Choose;
                ApplicationData.DeleteFile("ConfigPaths.xml");
            }
        }

        [Fact]
        public void TaskExecutor_QueuesAPalettesTaskUntilItsHostRunsIt()
        {
            var queue = new Queue<System.Action>();
            var ran = new List<string>();
            TaskExecutor.SetModellesTaskExecutor(queue.Enqueue, "palette");

            TaskExecutor.ExecuteTaskModalOrModless(() => ran.Add("queued"), "palette");
            TaskExecutor.ExecuteTaskModalOrModless(() => ran.Add("direct"), "no palette");

            Assert.Equal(new[] { "direct" }, ran);
            queue.Dequeue()();
            Assert.Equal(new[] { "direct", "queued" }, ran);
        }
    }
}
