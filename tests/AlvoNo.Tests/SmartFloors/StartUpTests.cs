using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.SmartFloors
{
    public class StartUpTests
    {
        [Fact]
        public void Manifest_NamesCommandsThatRevitCanLoad()
        {
            var assembly = typeof(AlvoNo.Revit.SmartFloors.Core.Core).Assembly;
            var manifest = XDocument.Load(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(assembly.Location), "AlvoNo.Revit.SmartFloors.addin"));

            var classes = manifest.Descendants("FullClassName").Select(e => e.Value).ToList();

            Assert.Equal(14, classes.Count);
            Assert.All(classes, name => Assert.True(typeof(IExternalCommand).IsAssignableFrom(assembly.GetType(name, true)), name));
        }

        [Fact]
        public void CoreStart_IsRefusedWithoutRunningTheAction()
        {
            using var model = new SmartFloorsModel();
            model.AddPanel(0, 0, 10, 4, new Autodesk.Revit.DB.XYZ(0, 0, 0), new Autodesk.Revit.DB.XYZ(0, 4, 0));
            model.AddWall(new Autodesk.Revit.DB.XYZ(5, -2, 0), new Autodesk.Revit.DB.XYZ(5, 6, 0), 1);
            var core = new AlvoNo.Revit.SmartFloors.Core.Core { uiApp = model.UiApp, action = "CommandInsertOpenings", actionParam = "" };

            core.Start();

            Assert.Empty(new Autodesk.Revit.DB.FilteredElementCollector(model.Document).OfClass(typeof(Autodesk.Revit.DB.Opening)));
        }

        [Fact]
        public void About_ShowsItsTextThePackageAndSmartFloorsAsUnlicensed()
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
            Assert.StartsWith("AlvoNo Tools|the localized text of the About window\n", shown);
            Assert.Contains("Smart Floors (SmartFloors)", shown);
            Assert.Contains("Licence: unlicensed", shown);
        }
    }
}
