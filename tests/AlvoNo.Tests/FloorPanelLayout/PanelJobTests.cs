using System.Linq;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.SplitExtentions.Models;
using AlvoNo.SplitExtentions.Persistance.Providers;
using AlvoNo.SplitExtentions.Persistance.Providers.FloorHost;
using AlvoNo.SplitExtentions.Persistance.Schemas;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using static AlvoNo.Tests.FloorPanelLayout.LayoutJobTests;

namespace AlvoNo.Tests.FloorPanelLayout
{
    /// <summary>
    /// The one-panel jobs on the 12 m x 6 m slab laid out in two 6 m panels (cut at 6 m).
    /// </summary>
    [Collection(PanelSettingsScope.Collection)]
    public class PanelJobTests
    {
        private const double M = 1000 / 304.8;

        private static double[] CutsX(SupportModel model) =>
            Lines(model, "Panel Layout Line").Select(c => System.Math.Round(c.GeometryCurve.GetEndPoint(0).X / M, 3)).OrderBy(x => x).ToArray();

        // The west panel's west border (a region line on x = 0) and its east cut (x = 6).
        private static ModelCurve WestBorder(SupportModel model) =>
            Lines(model, "Region Layout Line").First(c => c.GeometryCurve.GetEndPoint(0).X < 1e-6 && c.GeometryCurve.GetEndPoint(1).X < 1e-6);

        private static ModelCurve MiddleCut(SupportModel model) => Lines(model, "Panel Layout Line").Single();

        private static SupportModel TwoPanelSlab(PanelSettingsScope settings)
        {
            var model = SupportedSlab();
            Assert.Equal(Result.Succeeded, model.Run("cSplit", model.Floor));
            Assert.Equal(new[] { 6.0 }, CutsX(model));
            settings.Set(2.4);
            return model;
        }

        [Theory]
        [InlineData("cSplitPanelByMiddle", new[] { 3.0, 6.0 })]
        [InlineData("cSplitPanelByMaximalSpacing", new[] { 2.4, 4.8, 6.0 })]
        [InlineData("cSplitPanelToPanels", new[] { 2.4, 4.8, 6.0 })]
        [InlineData("cSplitPanelByArrayFromMiddle", new[] { 1.8, 4.2, 6.0 })]
        [InlineData("cSplitPanelByMiddleAndArray", new[] { 0.6, 3.0, 5.4, 6.0 })]
        [InlineData("cSplitPanelFromBothEnds", new[] { 2.4, 3.6, 6.0 })]
        public void SplitOnePanel_CutsThePanelBetweenThePickedCurves(string action, double[] cuts)
        {
            using (var settings = new PanelSettingsScope(6))
            {
                var model = TwoPanelSlab(settings);

                Assert.Equal(Result.Succeeded, model.Run(action, WestBorder(model), MiddleCut(model)));

                Assert.Equal(cuts, CutsX(model));
            }
        }

        [Fact]
        public void SplitPanelByFirstToSecond_CutsEverySpacingFromTheFirstPickedCurve()
        {
            using (var settings = new PanelSettingsScope(6))
            {
                var model = TwoPanelSlab(settings);

                Assert.Equal(Result.Succeeded, model.Run("cSplitPanelByFirstToSecond", MiddleCut(model), WestBorder(model)));

                Assert.Equal(new[] { 1.2, 3.6, 6.0 }, CutsX(model));
            }
        }

        [Fact]
        public void SplitPanelByFirstToSecondWithOffset_ReachesTheSplitWithTheSavedOffset()
        {
            // The job asks for the offset in the WPF OffsetWindow, which does not open here: the
            // split it then makes is run with the offset the window starts from (the saved one).
            using (var settings = new PanelSettingsScope(6))
            {
                var model = TwoPanelSlab(settings);
                var docH = new DocumentContainer(model.UiApp, false, true);
                var curveSchema = LayoutCurvePersistanceSchema.CreatePanelingLayoutCurveDataSchema();
                var infoSchema = new HostInfoPersistanceSchema
                {
                    SchemaGuid = new System.Guid("F3E2A689-E40C-4D19-B0EC-1411F343E249"),
                    SchemaName = "Tools4Revit_FloorLayoutInfo",
                    FieldName = "FloorLayoutInfo"
                };
                var host = HostSplitM.Create(docH, model.Floor, null, infoSchema, curveSchema, Transform.Identity, LayerType.Shell);
                var first = curveSchema.Load(WestBorder(model));
                var second = curveSchema.Load(MiddleCut(model));
                var panel = host.HostInfoPersistance.FindPanel(first.SidePanelGuids.Intersect(second.SidePanelGuids).Single());
                var offset = new OffsetSplitSettingsProvider(docH).Provide().Offset;

                Assert.True(host.SplitPanelByFirstToSecondWithOffset(first, second, offset, new FloorSplitSettingFactory(docH).Provide().Open(), panel));

                // The default offset, 600 mm.
                Assert.Equal(new[] { 0.6, 1.2, 1.8, 2.4, 3.0, 3.6, 4.2, 4.8, 5.4, 6.0 }, CutsX(model));
            }
        }

        [Theory]
        [InlineData("cAllignSplitByOne", new[] { 2.5 })]
        [InlineData("cAllignOneByOne", new[] { 2.5 })]
        [InlineData("cAllignSplitsByTwo", new[] { 2.0, 3.0 })]
        public void AlignSplits_PutsACutOnThePickedWallOrBetweenTwo(string action, double[] wallsX)
        {
            var model = SupportedSlab();
            model.Run("cSplit", model.Floor);
            var walls = wallsX.Select(x => (object)model.AddWall(x * M, 1, x * M, 5)).ToList();
            walls.Add(Lines(model, "Panel Layout Line").First());

            Assert.Equal(Result.Succeeded, model.Run(action, walls.ToArray()));

            var cuts = Lines(model, "Panel Layout Line").Select(c => c.GeometryCurve.GetEndPoint(0).X / M).ToList();
            Assert.Contains(cuts, x => System.Math.Abs(x - 2.5) < 1e-6);
            Assert.All(cuts.OrderBy(x => x).Zip(cuts.OrderBy(x => x).Skip(1), (a, b) => b - a), d => Assert.Equal(1.2, d, 6));
        }

        [Fact]
        public void JoinPanels_RemovesThePickedCutAndMergesTheTwoPanels()
        {
            var model = SupportedSlab();
            model.Run("cSplit", model.Floor);
            var cut = Lines(model, "Panel Layout Line").OrderBy(c => c.GeometryCurve.GetEndPoint(0).X).First();

            Assert.Equal(Result.Succeeded, model.Run("cJoinPanels", cut));

            Assert.False(cut.IsValidObject);
            Assert.Equal(new[] { 2.4, 3.6, 4.8, 6.0, 7.2, 8.4, 9.6, 10.8 }, CutsX(model));
        }
    }
}
