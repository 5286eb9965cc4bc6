using System.Linq;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Enums;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance.Schemas;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.FloorPanelLayout
{
    public class SupportJobTests
    {
        [Fact]
        public void AddOneFloorSupport_SplitsTheSlabAlongAWallAcrossIt()
        {
            var model = new SupportModel();
            var wall = model.AddWall(5, -1, 5, 11);

            Assert.Equal(Result.Succeeded, model.Run("cAddOneFloorSupport", model.Floor, wall));

            var crease = Assert.Single(model.Floor.SlabShapeEditor.SlabShapeCreases);
            Assert.True(crease.EndPoints[0].Position.IsAlmostEqualTo(new XYZ(5, 0, 0), 1e-6));
            Assert.True(crease.EndPoints[1].Position.IsAlmostEqualTo(new XYZ(5, 10, 0), 1e-6));
            var edge = Assert.Single(PersistanceSchema.GetInfoFromElement(model.Floor).EdgeInfos);
            Assert.Equal(wall.UniqueId, edge.Support.Guid);
            Assert.Equal(EdgeType.Split, edge.EdgeType);
        }
    
        [Fact]
        public void AddOneFloorSupport_SplitsAlongTheCoreCentreLineOfALayeredWall()
        {
            var model = new SupportModel();
            // 0.1 ft exterior finish (east side), 0.5 ft core, 0.3 ft interior finish: the core
            // centre is 0.1 ft east of the wall's centre line.
            var layers = new CompoundStructure(new[] { new CompoundStructureLayer(0.1), new CompoundStructureLayer(0.5), new CompoundStructureLayer(0.3) }, 1, 1);
            var wall = new Wall(model.Document, Line.CreateBound(new XYZ(5, -1, -1), new XYZ(5, 11, -1)), new WallType(model.Document, WallKind.Basic, layers), true);

            Assert.Equal(Result.Succeeded, model.Run("cAddOneFloorSupport", model.Floor, wall));

            Assert.All(Assert.Single(model.Floor.SlabShapeEditor.SlabShapeCreases).EndPoints, p => Assert.Equal(5.1, p.Position.X, 6));
            Assert.Equal(0.5, Assert.Single(PersistanceSchema.GetInfoFromElement(model.Floor).EdgeInfos).Support.CoreWidth, 6);
        }

        [Fact]
        public void AddFloorSupports_LinksAWallUnderTheSlabEdgeWithoutASplitLine()
        {
            var model = new SupportModel();
            var edgeWall = model.AddWall(-1, 0, 11, 0);
            var crossWall = model.AddWall(5, -1, 5, 11);

            Assert.Equal(Result.Succeeded, model.Run("cAddFloorSupports", model.Floor, edgeWall, crossWall));

            var edges = PersistanceSchema.GetInfoFromElement(model.Floor).EdgeInfos;
            Assert.Equal(new[] { EdgeType.Split }, edges.Where(e => e.Support.Guid == crossWall.UniqueId).Select(e => e.EdgeType).ToArray());
            // The edge under the wall is cut in two by the split line.
            Assert.Equal(2, edges.Count(e => e.Support.Guid == edgeWall.UniqueId && e.EdgeType == EdgeType.Link));
            Assert.Single(model.Floor.SlabShapeEditor.SlabShapeCreases);
        }

        [Fact]
        public void AddTwoFloorSupports_JoinsTheTwoWallsAtTheirCorner()
        {
            var model = new SupportModel();
            var first = model.AddWall(4, -1, 4, 6);
            var second = model.AddWall(3, 6, 11, 6);

            Assert.Equal(Result.Succeeded, model.Run("cAddTwoFloorSupports", model.Floor, first, second));

            var lines = model.Floor.SlabShapeEditor.SlabShapeCreases
                .Select(c => c.EndPoints.Select(p => p.Position).ToList()).ToList();
            Assert.Equal(2, lines.Count);
            Assert.All(lines, l => Assert.Contains(l, p => p.IsAlmostEqualTo(new XYZ(4, 6, 0), 1e-6)));
            Assert.Contains(lines, l => l.Any(p => p.IsAlmostEqualTo(new XYZ(4, 0, 0), 1e-6)));
            Assert.Contains(lines, l => l.Any(p => p.IsAlmostEqualTo(new XYZ(10, 6, 0), 1e-6)));
        }

        [Fact]
        public void AddInnerFloorSupport_StoresTheWallExtendedToTheSlabEdges()
        {
            var model = new SupportModel();
            var wall = model.AddWall(5, 2, 5, 8);

            Assert.Equal(Result.Succeeded, model.Run("cAddInnerFloorSupport", model.Floor, wall));

            var inner = Assert.Single(PersistanceSchema.GetInfoFromElement(model.Floor).InnerSupports);
            Assert.Equal(wall.UniqueId, inner.Supports.Single().Guid);
            var curve = inner.SplitCurve.Curve;
            Assert.Equal(10, curve.Length, 6);
        }

        [Fact]
        public void AddInnerJoinedFloorSupports_StoresOneCurveOverBothWalls()
        {
            var model = new SupportModel();
            var first = model.AddWall(5, 1, 5, 4);
            var second = model.AddWall(5, 6, 5, 9);

            Assert.Equal(Result.Succeeded, model.Run("cAddInnerJoinedFloorSupports", model.Floor, first, second));

            var inner = Assert.Single(PersistanceSchema.GetInfoFromElement(model.Floor).InnerSupports);
            Assert.Equal(new[] { first.UniqueId, second.UniqueId }, inner.Supports.Select(s => s.Guid));
            Assert.Equal(10, inner.SplitCurve.Curve.Length, 6);
        }

        [Fact]
        public void UpdateFloorSupports_FollowsAMovedWall()
        {
            var model = new SupportModel();
            var wall = model.AddWall(5, -1, 5, 11);
            model.Run("cAddOneFloorSupport", model.Floor, wall);
            ((LocationCurve)wall.Location).Curve = Line.CreateBound(new XYZ(7, -1, -1), new XYZ(7, 11, -1));

            Assert.Equal(Result.Succeeded, model.Run("cUpdateFloorSupports", model.Floor));

            var crease = Assert.Single(model.Floor.SlabShapeEditor.SlabShapeCreases);
            Assert.All(crease.EndPoints, p => Assert.Equal(7, p.Position.X, 6));
        }

        [Fact]
        public void ShowSelectedFloorSupports_SelectsTheSupportingWalls()
        {
            var model = new SupportModel();
            var wall = model.AddWall(5, -1, 5, 11);
            model.AddWall(2, -1, 2, 11);
            model.Run("cAddOneFloorSupport", model.Floor, wall);

            Assert.Equal(Result.Succeeded, model.Run("cShowSelectedFloorSupports", model.Floor));

            Assert.Equal(new[] { wall.Id }, model.UiApp.ActiveUIDocument.Selection.GetElementIds());
        }

        [Fact]
        public void DeleteSelectedFloorSupports_RebuildsTheSlabFromTheOtherSupports()
        {
            var model = new SupportModel();
            var kept = model.AddWall(3, -1, 3, 11);
            var removed = model.AddWall(7, -1, 7, 11);
            model.Run("cAddFloorSupports", model.Floor, kept, removed);
            Assert.Equal(2, model.Floor.SlabShapeEditor.SlabShapeCreases.Count());

            Assert.Equal(Result.Succeeded, model.Run("cDeleteSelectedFloorSupports", model.Floor, removed));

            Assert.Equal(new[] { kept.UniqueId }, PersistanceSchema.GetInfoFromElement(model.Floor).EdgeInfos.Select(e => e.Support.Guid));
            Assert.All(Assert.Single(model.Floor.SlabShapeEditor.SlabShapeCreases).EndPoints, p => Assert.Equal(3, p.Position.X, 6));
        }

        [Fact]
        public void DeleteAllFloorSupports_ClearsTheSplitLinesAndTheStoredSupports()
        {
            var model = new SupportModel();
            var wall = model.AddWall(5, -1, 5, 11);
            model.Run("cAddOneFloorSupport", model.Floor, wall);

            Assert.Equal(Result.Succeeded, model.Run("cDeleteAllFloorSupports", model.Floor));

            Assert.Empty(model.Floor.SlabShapeEditor.SlabShapeCreases);
            Assert.False(PersistanceSchema.HasInfo(model.Floor));
        }

        [Fact]
        public void AJobCancelledAtTheFirstPick_LeavesTheModelAsItWas()
        {
            var model = new SupportModel();
            var wall = model.AddWall(5, -1, 5, 11);
            model.Run("cAddOneFloorSupport", model.Floor, wall);

            // Esc at the slab pick: nothing is deleted.
            Assert.Equal(Result.Cancelled, model.Run("cDeleteAllFloorSupports"));

            Assert.Single(model.Floor.SlabShapeEditor.SlabShapeCreases);
            Assert.True(PersistanceSchema.HasInfo(model.Floor));
        }

        [Fact]
        public void AddTwoFloorSupports_CancelledAtTheSecondWall_RollsBackTheReset()
        {
            var model = new SupportModel();
            var first = model.AddWall(5, -1, 5, 11);
            model.Run("cAddOneFloorSupport", model.Floor, first);
            var other = model.AddWall(2, -1, 2, 11);

            Assert.Equal(Result.Cancelled, model.Run("cAddTwoFloorSupports", model.Floor, other));

            Assert.Single(model.Floor.SlabShapeEditor.SlabShapeCreases);
            Assert.Single(PersistanceSchema.GetInfoFromElement(model.Floor).EdgeInfos);
        }
}
}
