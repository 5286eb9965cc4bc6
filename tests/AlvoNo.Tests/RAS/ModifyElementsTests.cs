using System.Linq;
using System.Windows.Forms;
using AlvoNo.Revit.Extentions.Common.Controls;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class ModifyElementsTests
    {
        [Fact]
        public void ModifyElementsRoom_ListsTheRoomsAndWritesAnEditedCellOnOk()
        {
            var model = new RasModel();
            var office = model.Document.Create.NewRoom(model.Level0, new UV(5, 5));
            office.Name = "Office";
            var store = model.Document.Create.NewRoom(model.Level0, new UV(15, 5));
            store.Name = "Store";
            model.Document.Create.NewSpace(model.Level0, new UV(5, 5));
            string[] listed = null;
            Result result;
            using (new DialogScript(form =>
            {
                var grid = ((MODIFY2_TEST)form).elementBrowser.bidBrowser.dataGridView;
                listed = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Name"].Value).ToArray();
                grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Name"].Value == "Store").Cells["Comments"].Value = "stock";
                DialogScript.Click(form, "buttonOk");
            }))
                result = model.Run("ModifyElementsRoom");

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { "Office", "Store" }, listed.OrderBy(n => n));
            Assert.Equal("stock", store.LookupParameter("Comments").AsString());
            Assert.Equal("", office.LookupParameter("Comments").AsString());
        }
    }
}
