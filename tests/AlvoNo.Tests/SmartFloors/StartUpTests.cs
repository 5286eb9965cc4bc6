using System.Windows.Forms;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.SmartFloors
{
    public class StartUpTests
    {
        [Fact]
        public void About_ShowsThePackageAndSmartFloorsAsUnlicensed()
        {
            string shown = null;
            void Close(object sender, System.EventArgs e)
            {
                var form = Ac.Products.Licence.Manager.LastShown;
                if (form == null || !form.Visible) return;
                Application.Idle -= Close;
                shown = form.Text + "|" + form.Controls["labelAboutText"].Text;
                form.Close();
            }
            Application.Idle += Close;

            var result = new AlvoNo.Revit.SmartFloors.Commands.About().Start(null);

            Assert.Equal(Result.Succeeded, result);
            Assert.StartsWith("AlvoNo Tools|", shown);
            Assert.Contains("Smart Floors (SmartFloors)", shown);
            Assert.Contains("Licence: unlicensed", shown);
        }
    }
}
