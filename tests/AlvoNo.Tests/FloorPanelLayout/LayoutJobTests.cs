using System.Linq;
using AlvoNo.SplitExtentions.Persistance;
using AlvoNo.SplitExtentions.Persistance.Providers;
using AlvoNo.SplitExtentions.Persistance.Providers.FloorHost;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.FloorPanelLayout
{
    /// <summary>
    /// The layout jobs on a 12 m x 6 m slab, 200 mm thick, with walls under its long edges: the
    /// default panels are 1200 mm wide.
    /// </summary>
    [Collection(PanelSettingsScope.Collection)]
    public class LayoutJobTests
    {
        private const double M = 1000 / 304.8;

        internal static SupportModel SupportedSlab()
        {
            var model = new SupportModel(12 * M, 6 * M, 0.2 * M);
            var south = model.AddWall(-1, 0, 12 * M + 1, 0);
            var north = model.AddWall(-1, 6 * M, 12 * M + 1, 6 * M);
            Assert.Equal(Result.Succeeded, model.Run("cAddFloorSupports", model.Floor, south, north));
            return model;
        }

        internal static ModelCurve[] Lines(SupportModel model, string style) =>
            new FilteredElementCollector(model.Document).OfClass(typeof(ModelCurve)).Cast<ModelCurve>()
                .Where(c => c.LineStyle?.Name == style).ToArray();

        internal static Reference TopFace(SupportModel model) => new Reference(model.Floor, new XYZ(1, 1, 0));

        [Fact]
        public void Split_DividesTheSlabIntoPanelsBetweenItsSupports()
        {
            var model = SupportedSlab();

            Assert.Equal(Result.Succeeded, model.Run("cSplit", model.Floor));

            // Ten 1.2 m panels side by side along the supports: nine cuts, each 6 m long.
            var cuts = Lines(model, "Panel Layout Line");
            Assert.Equal(9, cuts.Length);
            Assert.All(cuts, c => Assert.Equal(6 * M, c.GeometryCurve.Length, 6));
            Assert.Equal(new[] { 1.2, 2.4, 3.6, 4.8, 6.0, 7.2, 8.4, 9.6, 10.8 },
                cuts.Select(c => System.Math.Round(c.GeometryCurve.GetEndPoint(0).X / M, 3)).OrderBy(x => x).ToArray());
            Assert.Equal(22, Lines(model, "Region Layout Line").Length);
            Assert.True(model.Floor.GetEntitySchemaGuids().Count >= 2);
            // The layout line families are loaded from the installed library.
            Assert.Equal(new[] { "Panel Layout Line", "Region Layout Line" },
                new FilteredElementCollector(model.Document).OfClass(typeof(Family)).Select(f => f.Name).OrderBy(n => n).ToArray());
        }

        [Fact]
        public void Split_DrawsRegionBordersAsLayoutLineFamilyInstancesWhenTheSettingsAskFor()
        {
            var model = SupportedSlab();
            new MainLayoutSplitSettingsProvider(null, new FloorDefaultMainLayoutSplitSettingsProvider(null))
                .Save(new MainLayoutSplitSettings { UseFamilyForLayoutCurves = true });
            try
            {
                Assert.Equal(Result.Succeeded, model.Run("cSplit", model.Floor));
            }
            finally
            {
                AlvoNo.Utilities.AppDomainUtils.ApplicationData.DeleteFile("MainLayoutSplitSettings.xml");
            }

            var borders = new FilteredElementCollector(model.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Where(i => i.Symbol?.Name == "Region Layout Line").ToList();
            Assert.Equal(22, borders.Count);
            Assert.Empty(Lines(model, "Region Layout Line"));
            Assert.Equal(9, Lines(model, "Panel Layout Line").Length);
        }

        [Fact]
        public void SplitBySegments_CutsRegionsAtAnInnerSupport()
        {
            var model = SupportedSlab();
            var inner = model.AddWall(6 * M, 1, 6 * M, 6 * M - 1);
            Assert.Equal(Result.Succeeded, model.Run("cAddInnerFloorSupport", model.Floor, inner));

            Assert.Equal(Result.Succeeded, model.Run("cSplitBySegments", model.Floor));

            // Two 6 m regions of five panels: four cuts in each, the support line is a region border.
            Assert.Equal(8, Lines(model, "Panel Layout Line").Length);
            Assert.Contains(Lines(model, "Region Layout Line"), c => System.Math.Abs(c.GeometryCurve.GetEndPoint(0).X - 6 * M) < 1e-6 && System.Math.Abs(c.GeometryCurve.GetEndPoint(1).X - 6 * M) < 1e-6);
        }

        [Fact]
        public void SplitSide_SplitsOnlyThePickedFace()
        {
            var model = SupportedSlab();

            Assert.Equal(Result.Succeeded, model.Run("cSplitSide", TopFace(model)));

            Assert.Equal(9, Lines(model, "Panel Layout Line").Length);
        }

        [Fact]
        public void SplitFaceBySegments_CutsThePickedFaceAtAnInnerSupport()
        {
            var model = SupportedSlab();
            var inner = model.AddWall(6 * M, 1, 6 * M, 6 * M - 1);
            model.Run("cAddInnerFloorSupport", model.Floor, inner);

            Assert.Equal(Result.Succeeded, model.Run("cSplitFaceBySegments", TopFace(model)));

            Assert.Equal(8, Lines(model, "Panel Layout Line").Length);
        }

        [Fact]
        public void UpdateSplitFloorBySegments_RebuildsTheLayoutOfAChangedOutline()
        {
            var model = SupportedSlab();
            model.Run("cSplit", model.Floor);
            model.Floor.Profile = SupportModel.Rectangle(14.4 * M, 6 * M);

            Assert.Equal(Result.Succeeded, model.Run("cUpdateSplitFloorBySegments", model.Floor));

            Assert.Equal(11, Lines(model, "Panel Layout Line").Length);
        }

        [Fact]
        public void UpdateSplitFloorBySegments_KeepsTheDirectionOfASlabSupportedOnItsShortEdges()
        {
            var model = new SupportModel(6 * M, 4 * M, 0.2 * M);
            var west = model.AddWall(0, -1, 0, 4 * M + 1);
            var east = model.AddWall(6 * M, -1, 6 * M, 4 * M + 1);
            model.Run("cAddFloorSupports", model.Floor, west, east);
            using (new PanelSettingsScope(1.5))
            {
                model.Run("cSplit", model.Floor);
                Assert.Equal(new[] { 1.5, 3.0 }, CutsY(model));

                Assert.Equal(Result.Succeeded, model.Run("cUpdateSplitFloorBySegments", model.Floor));
            }

            // The cuts still run west-east, 6 m long.
            Assert.Equal(new[] { 1.5, 3.0 }, CutsY(model));
            Assert.All(Lines(model, "Panel Layout Line"), c => Assert.Equal(6 * M, c.GeometryCurve.Length, 6));
        }

        private static double[] CutsY(SupportModel model) =>
            Lines(model, "Panel Layout Line").Select(c => System.Math.Round(c.GeometryCurve.GetEndPoint(0).Y / M, 3)).OrderBy(y => y).ToArray();

        [Fact]
        public void UpdateSplitFloorFace_RebuildsThePickedSide()
        {
            var model = SupportedSlab();
            model.Run("cSplit", model.Floor);
            model.Floor.Profile = SupportModel.Rectangle(9.6 * M, 6 * M);

            Assert.Equal(Result.Succeeded, model.Run("cUpdateSplitFloorFaceBySegments", TopFace(model)));
            Assert.Equal(7, Lines(model, "Panel Layout Line").Length);

            Assert.Equal(Result.Succeeded, model.Run("cUpdateSplitFloorFaceWithLastSettings", TopFace(model)));
            Assert.Equal(7, Lines(model, "Panel Layout Line").Length);
        }

        [Fact]
        public void DeleteLayoutFromRegion_RemovesThatRegionOnly()
        {
            var model = SupportedSlab();
            var inner = model.AddWall(6 * M, 1, 6 * M, 6 * M - 1);
            model.Run("cAddInnerFloorSupport", model.Floor, inner);
            model.Run("cSplitBySegments", model.Floor);
            var westCut = Lines(model, "Panel Layout Line").OrderBy(c => c.GeometryCurve.GetEndPoint(0).X).First();

            Assert.Equal(Result.Succeeded, model.Run("cDeleteLayoutFromRegion", westCut));

            Assert.All(Lines(model, "Panel Layout Line"), c => Assert.True(c.GeometryCurve.GetEndPoint(0).X > 6 * M));
            Assert.Equal(4, Lines(model, "Panel Layout Line").Length);
        }

        [Fact]
        public void DeleteLayoutFromSideAndFromFloor_RemoveTheLinesAndTheStoredLayout()
        {
            var side = SupportedSlab();
            side.Run("cSplit", side.Floor);
            var floor = SupportedSlab();
            floor.Run("cSplit", floor.Floor);

            Assert.Equal(Result.Succeeded, side.Run("cDeleteLayoutFromSide", Lines(side, "Panel Layout Line")[0]));
            Assert.Equal(Result.Succeeded, floor.Run("cDeleteLayoutFromFloor", floor.Floor));

            foreach (var model in new[] { side, floor })
            {
                Assert.Empty(new FilteredElementCollector(model.Document).OfClass(typeof(ModelCurve)));
                Assert.Single(model.Floor.GetEntitySchemaGuids());
            }
        }

        [Fact]
        public void Split_OfSomethingThatIsNotAFloor_ChangesNothing()
        {
            var model = SupportedSlab();
            var wall = model.AddWall(1, 1, 2, 2);

            Assert.NotEqual(Result.Succeeded, model.Run("cSplit", wall));

            Assert.Empty(new FilteredElementCollector(model.Document).OfClass(typeof(ModelCurve)));
        }
    }
}
