using System.Linq;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.FloorPanelLayout.Common;
using AlvoNo.FloorPanelLayout.Functions;
using AlvoNo.FloorPanelLayout.Split;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance.Schemas;
using AlvoNo.SplitExtentions.Models;
using AlvoNo.SplitExtentions.Persistance;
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
        public void CreateAllFloorPanels_RecordsCantileversToTheSupportingWalls()
        {
            var model = ThreePanelSlab();
            var settings = PanelSettings.Open(DisplayUnit.METRIC);
            settings.ConcreteCantileverTopGeneral = 0.1 * M;
            settings.ConcreteCantileverBottomGeneral = 0.1 * M;
            settings.Save();
            try
            {
                Assert.Equal(Result.Succeeded, model.Run("cCreateAllFloorPanels", model.Floor));
            }
            finally
            {
                AlvoNo.Utilities.AppDomainUtils.ApplicationData.DeleteFile("FloorPanelSettingsMetric.xml");
            }

            var schema = Autodesk.Revit.DB.ExtensibleStorage.Schema.ListSchemas().Single(s => s.SchemaName == "ConcreteCantilevers");
            foreach (var panel in Panels(model))
            {
                // x0,y0,x1,y1,offset per edge: the edges on the walls reach to the walls' core
                // centre lines (half the 0.5 ft core), the cuts between panels not at all.
                var edges = panel.GetEntity(schema).Get<System.Collections.Generic.IList<string>>("Cantilevers")
                    .Select(e => e.Split(',').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray()).ToList();
                Assert.Equal(4, edges.Count);
                Assert.All(edges.Where(e => System.Math.Abs(e[1] - e[3]) < 1e-6), e => Assert.Equal(0.25, e[4], 6));
                Assert.All(edges.Where(e => System.Math.Abs(e[0] - e[2]) < 1e-6), e => Assert.Equal(0, e[4], 6));
            }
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

        [Fact]
        public void UpdateSideCreatedPanelsForWholeFloor_RebuildsEverySideOfTheSlab()
        {
            var model = SupportedSlab();
            using (new PanelSettingsScope(4))
            {
                model.Run("cSplitSide", TopFace(model));
                model.Run("cSplitSide", new Reference(model.Floor, new XYZ(1, 1, -0.2 * M)));
            }
            model.Run("cCreateAllFloorPanels", model.Floor);
            model.Floor.Profile = SupportModel.Rectangle(10 * M, 6 * M);

            Assert.Equal(Result.Succeeded, model.Run("cUpdateSideCreatedPanelsForWholeFloor", Panels(model)[0]));

            Assert.Equal(new[] { 2.0, 2.0, 4.0, 4.0, 4.0, 4.0 }, Panels(model).Select(p => System.Math.Round(Width(p), 3)).OrderBy(w => w).ToArray());
        }

        [Fact]
        public void JoinSplitedPanels_JoinsThePickedPanelWithItsNeighbourOverTheInnerSupport()
        {
            var model = SupportedSlab();
            var inner = model.AddWall(6 * M, 1, 6 * M, 6 * M - 1);
            model.Run("cAddInnerFloorSupport", model.Floor, inner);
            using (new PanelSettingsScope(4))
                model.Run("cSplitBySegments", model.Floor);
            model.Run("cCreateAllFloorPanels", model.Floor);
            var west = Panels(model).Single(p => System.Math.Abs(p.Profile.Max(c => c.GetEndPoint(0).X) - 6 * M) < 1e-6);

            Assert.Equal(Result.Succeeded, model.Run("cJoinSplitedPanels", west));

            Assert.Equal(new[] { 2.0, 4.0, 6.0 }, Panels(model).Select(p => System.Math.Round(Width(p), 3)).OrderBy(w => w).ToArray());
        }

        // ModifyCreatedPanels, ModifyPanelLayoutByCreatedPanel and InsertHole ask for their settings
        // in WPF windows, which do not open here: the tests below run what they do next with the
        // settings the windows would return.
        private sealed class Layout
        {
            public Layout(SupportModel model)
            {
                DocH = new DocumentContainer(model.UiApp, false, true);
                Manager = new FloorSplitManager(DocH);
                Host = HostSplitM.Create(DocH, model.Floor, null, Manager.HostInfoPersistance, Manager.CurvePersistanceSchema, Transform.Identity, LayerType.Shell);
                Side = Host.HostInfoPersistance.HostSides.Single();
                Region = Side.MainPanels.Single();
                Supports = PersistanceSchema.GetInfoFromElement(model.Floor);
            }

            public DocumentContainer DocH { get; }
            public FloorSplitManager Manager { get; }
            public HostSplitM Host { get; }
            public HostSide Side { get; }
            public MainPanel Region { get; }
            public FloorSupportInfo Supports { get; }

            public bool Rebuild(HostLayoutSplitSettings settings)
            {
                string error = string.Empty;
                return Manager.FloorCreator.CreateFloorForMainPanel(Host, Side, Region, settings, HelperUtils.GetConfigPathsSettings(DocH), Supports, ref error);
            }
        }

        [Fact]
        public void ModifySideCreatedPanels_RebuildsTheRegionsFloorsWithTheChangedSettings()
        {
            var model = ThreePanelSlab();
            model.Run("cCreateAllFloorPanels", model.Floor);
            var layout = new Layout(model);
            var settings = layout.Region.AppliedSettings;
            settings.PanelsConfig.HeightOffsetFromLevel = 0.1 * M;
            foreach (var panel in layout.Region.SidePanels)
            {
                model.Document.DeleteElement(panel.CreatedElementGUID);
                panel.CreatedElementGUID = null;
            }

            Assert.True(layout.Rebuild(settings));

            Assert.Equal(3, Panels(model).Length);
            Assert.All(Panels(model), p => Assert.Equal(0.1 * M, p.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).AsDouble(), 6));
        }

        [Fact]
        public void ModifyPanelLayout_CutsTheRegionAnewAndRebuildsItsFloors()
        {
            var model = ThreePanelSlab();
            model.Run("cCreateAllFloorPanels", model.Floor);
            var layout = new Layout(model);

            Assert.True(layout.Host.RecutMainPanel(layout.Region, new PanelLayoutSplitSettings { MaxStudSpacing = 2 * M }, null));
            Assert.True(layout.Region.RecreatePanels);
            Assert.Empty(Panels(model));
            Assert.True(layout.Rebuild(layout.Region.AppliedSettings));

            Assert.Equal(6, Panels(model).Length);
            Assert.All(Panels(model), p => Assert.Equal(2, Width(p), 6));
        }

        [Fact]
        public void InsertHoles_PlacesTheLibrarysVoidInTheCreatedPanelWhereTheHoleSearchFindsIt()
        {
            var model = ThreePanelSlab();
            model.Run("cCreateAllFloorPanels", model.Floor);
            var layout = new Layout(model);
            var panel = layout.Region.SidePanels[0];
            var created = (Floor)model.Document.GetElement(panel.CreatedElementGUID);
            var symbol = InsertVoidSpacing.GetHoleSymbol(model.Document, true, "Hollow Core Void", HelperUtils.GetConfigPathsSettings(layout.DocH).GetPath());

            var result = new HoleInserter(layout.DocH).Provide(new HoleInserterArgs(created, layout.Host, layout.Side, layout.Region, panel, symbol));

            Assert.True(string.IsNullOrEmpty(result.ErrorMsg));
            var hole = (FamilyInstance)result.Hole;
            Assert.Equal(created.Id, hole.Host.Id);
            Assert.Equal(6 * M, hole.LookupParameter("Length").AsDouble(), 6);
            // The hole InsertHole looks for before it asks for the hole type (and replaces it).
            Assert.Equal(hole.Id, Assert.Single(FloorCreatorManager.FindHoles(created)).Id);
        }

        private static double Width(Floor floor)
        {
            var xs = floor.Profile.Select(c => c.GetEndPoint(0).X / M).ToList();
            return xs.Max() - xs.Min();
        }
}
}
