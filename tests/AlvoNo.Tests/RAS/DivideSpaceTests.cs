using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class DivideSpaceTests
    {
        [Fact]
        public void DivideSpace_SplitsAPickedSpaceAtTheChosenLevel()
        {
            var model = new RasModel();
            var space = model.Document.Create.NewSpace(model.Level0, new UV(5, 5));
            space.Name = "Office";
            space.UpperLimit = model.Roof;
            space.LimitOffset = 0;
            model.Picks.Enqueue(space);
            Result result;
            using (var script = new DialogScript(
                box => DialogScript.Click(box, "OK"),
                levels =>
                {
                    var grid = DialogScript.Find<DataGridView>(levels, "dataGrid");
                    grid.Rows[0].Selected = true;
                    DialogScript.Click(levels, "buttonOk");
                },
                confirm => DialogScript.Click(confirm, "OK")))
                result = model.Run("CommandDivideSpace");

            var spaces = model.All<Space>().OrderBy(s => s.BottomElevation).ToList();
            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(2, spaces.Count);
            Assert.Equal(model.Level1.Id, spaces[0].UpperLimit.Id);
            Assert.Equal(model.Level1.Id, spaces[1].LevelId);
            Assert.Equal(model.Roof.Id, spaces[1].UpperLimit.Id);
            Assert.Equal("Office", spaces[1].Name);
        }
    }
}
