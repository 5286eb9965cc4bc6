using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using static AlvoNo.Tests.FloorPanelLayout.LayoutJobTests;

namespace AlvoNo.Tests.FloorPanelLayout
{
    /// <summary>
    /// Panel floors of the 12 m x 6 m slab laid out in three 4 m panels.
    /// </summary>
    [Collection(PanelSettingsScope.Collection)]
    public class FloorPanelJobTests
    {
        private const double M = 1000 / 304.8;

        private static Floor[] Panels(SupportModel model) =>
            new FilteredElementCollector(model.Document).OfClass(typeof(Floor)).Cast<Floor>().Where(f => f.Id != model.Floor.Id).ToArray();

        private static SupportModel ThreePanelSlab()
        {
            var model = SupportedSlab();
            using (new PanelSettingsScope(4))
                Assert.Equal(Result.Succeeded, model.Run("cSplit", model.Floor));
            return model;
        }

        [Fact]
        public void CreateAllFloorPanels_AddsAFloorOfEachPanelOutline()
        {
            var model = ThreePanelSlab();

            Assert.Equal(Result.Succeeded, model.Run("cCreateAllFloorPanels", model.Floor));

            var panels = Panels(model);
            Assert.Equal(3, panels.Length);
            Assert.All(panels, p =>
            {
                Assert.Equal(model.Level.Id, p.LevelId);
                Assert.Equal(model.FloorType.Id, p.TypeId);
                var xs = p.Profile.Select(c => c.GetEndPoint(0).X / M).ToList();
                Assert.Equal(4, xs.Max() - xs.Min(), 6);
            });
        }
    
        [Fact]
        public void CreateAllSidePanels_AddsTheFloorsOfThePickedLinesSide()
        {
            var model = ThreePanelSlab();

            Assert.Equal(Result.Succeeded, model.Run("cCreateAllSidePanels", Lines(model, "Panel Layout Line")[0]));

            Assert.Equal(3, Panels(model).Length);
        }

        [Fact]
        public void DeleteAllFloorPanels_RemovesExactlyTheCreatedFloors()
        {
            var model = ThreePanelSlab();
            model.Run("cCreateAllFloorPanels", model.Floor);
            var other = new Floor(model.Document, SupportModel.Rectangle(1, 1), 1);

            Assert.Equal(Result.Succeeded, model.Run("cDeleteAllFloorPanels", model.Floor));

            Assert.Equal(new[] { other.Id }, Panels(model).Select(p => p.Id));
        }

        [Fact]
        public void DeleteAllSidePanels_RemovesTheFloorsOfThePickedPanelsSide()
        {
            var model = ThreePanelSlab();
            model.Run("cCreateAllFloorPanels", model.Floor);

            Assert.Equal(Result.Succeeded, model.Run("cDeleteAllSidePanels", Panels(model)[1]));

            Assert.Empty(Panels(model));
        }

        [Theory]
        [InlineData("cUpdateSideCreatedPanels")]
        [InlineData("cUpdateSideCreatedPanelsForWholeFloor")]
        public void UpdateSideCreatedPanels_RebuildsThePanelsToTheNewOutline(string action)
        {
            var model = ThreePanelSlab();
            model.Run("cCreateAllFloorPanels", model.Floor);
            model.Floor.Profile = SupportModel.Rectangle(10 * M, 6 * M);

            Assert.Equal(Result.Succeeded, model.Run(action, Panels(model)[0]));

            Assert.Equal(new[] { 2.0, 4.0, 4.0 }, Panels(model).Select(p => System.Math.Round(Width(p), 3)).OrderBy(w => w).ToArray());
        }

        private static double Width(Floor floor)
        {
            var xs = floor.Profile.Select(c => c.GetEndPoint(0).X / M).ToList();
            return xs.Max() - xs.Min();
        }
}
}
