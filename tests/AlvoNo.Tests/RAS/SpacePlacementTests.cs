using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlvoNo.Revit.RAS.Forms;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class SpacePlacementTests
    {
        [Fact]
        public void PlaceSpace_AddsASpaceOfTheChosenTypeRowAtAPickedPointAndNoneOutsideTheWalls()
        {
            var model = new RasModel();
            ApplicationData.SerializeXml(new RoomSpaceConfigurationMembers(0, 0, 10), "SpacePlacementConfiguration.xml");
            model.Picks.Enqueue(new XYZ(5, 5, 0));
            model.Picks.Enqueue(new XYZ(50, 50, 0));
            Result result;
            using (new DialogScript(
                regionPrompt => DialogScript.Click(regionPrompt, "OK"),
                types =>
                {
                    var grid = DialogScript.Find<DataGridView>(types, "dataGridView");
                    grid.ClearSelection();
                    grid.Rows[1].Selected = true;
                    DialogScript.Click(types, "buttonCreateProjectParameters");
                },
                noBoundary => DialogScript.Click(noBoundary, "OK"),
                types => DialogScript.Click(types, "buttonOk")))
                result = model.Run("PlaceSpace");
            File.Delete(RasModel.UserFile("SpacePlacementConfiguration.xml"));

            var space = Assert.Single(model.All<Space>());
            Assert.Equal(Result.Succeeded, result);
            Assert.Equal("Meeting Room", space.Name);
            Assert.Equal(100, space.Area, 6);
        }
    }
}
