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
    }
}
