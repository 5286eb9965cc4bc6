using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlvoNo.Revit.Extentions.Common.Controls;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class DataReaderTests
    {
        [Fact]
        public void DataReader_LoadsATableFileIntoTheParametersOfTheRowsElements()
        {
            var model = new RasModel();
            var office = model.Document.Create.NewRoom(model.Level0, new UV(5, 5));
            var store = model.Document.Create.NewRoom(model.Level0, new UV(15, 5));
            office.AddParameter("Occupancy", StorageType.Double, 0.0);
            string file = Path.Combine(Path.GetTempPath(), "rooms_" + System.Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "Guid,Name,Occupancy\n" + office.UniqueId + ",Office,4.5\n");
            Result result;
            using (new DialogScript(form =>
            {
                DialogScript.Find<DataReaderControl>(form, "dataReader").OpenFile(file);
                DialogScript.Click(form, "buttonOk");
            }))
                result = model.Run("DataReader");
            File.Delete(file);

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal("Office", office.Name);
            Assert.Equal(4.5, office.LookupParameter("Occupancy").AsDouble(), 6);
            Assert.Equal("", store.Name);
        }

        [Fact]
        public void DataReader_OpensATableFromItsMenu()
        {
            var model = new RasModel();
            var office = model.Document.Create.NewRoom(model.Level0, new UV(5, 5));
            string file = Path.Combine(Path.GetTempPath(), "rooms_" + System.Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "Guid,Name\n" + office.UniqueId + ",Office\n");
            Result result;
            using (new DialogScript(
                form =>
                {
                    var items = DialogScript.All(form).OfType<MenuStrip>().Single().Items.Cast<ToolStripItem>().Where(i => i.Available).ToList();
                    // Only Add has an action: the menu shows nothing else.
                    Assert.Equal(new[] { "Add" }, items.Select(i => i.Text));
                    items.Single().PerformClick();
                    DialogScript.Click(form, "buttonOk");
                },
                open =>
                {
                    // The file dialog's file name box (the other box holds the file type).
                    DialogScript.All(open).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = file;
                    DialogScript.Click(open, "Open");
                }))
                result = model.Run("DataReader");
            File.Delete(file);

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal("Office", office.Name);
        }

        [Fact]
        public void DataReader_CancelClosesWithoutLoadingTheTable()
        {
            var model = new RasModel();
            var office = model.Document.Create.NewRoom(model.Level0, new UV(5, 5));
            string file = Path.Combine(Path.GetTempPath(), "rooms_" + System.Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "Guid,Name\n" + office.UniqueId + ",Office\n");
            Result result;
            using (new DialogScript(form =>
            {
                DialogScript.Find<DataReaderControl>(form, "dataReader").OpenFile(file);
                DialogScript.Click(form, "Cancel");
            }))
                result = model.Run("DataReader");
            File.Delete(file);

            Assert.Equal(Result.Cancelled, result);
            Assert.Equal("", office.Name);
        }
    }
}
