using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlvoNo.Revit.SmartFloors.Forms;
using AlvoNo.Revit.SmartFloors.Functions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.SmartFloors
{
    public class VoidSpacingTests
    {
        [Fact]
        public void VoidSpacingDataConfiguration_SavesTheFolderTheVoidFamiliesAreListedFrom()
        {
            using var model = new SmartFloorsModel();
            string folder = Path.Combine(Path.GetTempPath(), "voids_" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Void 20.rfa"), "");
            SmartFloorsModel.WhenShown<LoadSettingsForm>(form =>
            {
                form.textBoxPath.Text = folder;
                form.buttonOk.PerformClick();
            });

            var result = model.Run("CommandVoidSpacingDataConfiguration");

            Assert.Equal(Result.Succeeded, result);
            // The extractor cuts the folder off at '\' (Windows paths), so under Mono the name keeps it.
            var name = Assert.Single(DirectoryVoidSpacingsExtractor.GetFileNames());
            Assert.EndsWith("Void 20", name);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void InsertVoid_PutsTheChosenVoidAtThePanelsFarJointAlongItsSpan()
        {
            using var model = new SmartFloorsModel();
            model.LoadVoidFamily("Void 20");
            var panel = model.AddPanel(0, 0, 1.2, 6, new XYZ(0, 0, 0), new XYZ(10, 0, 0));
            model.UiApp.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { panel.Id });
            SmartFloorsModel.WhenShown<InsertVoidSpacingForm>(form =>
            {
                form.comboBoxVoidSpacing.SelectedItem = "Void 20";
                form.buttonOk.PerformClick();
            });
            var shown = new List<string>();
            var stop = SmartFloorsModel.AnswerMessageBoxes(shown);

            var result = model.Run("InsertVoid");
            stop();

            Assert.Equal(Result.Succeeded, result);
            Assert.Single(shown); // the confirmation, answered OK
            var voidSpacing = Assert.Single(new FilteredElementCollector(model.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>());
            Assert.Same(panel, voidSpacing.Host);
            Assert.True(new XYZ(1.2, 0, 0).IsAlmostEqualTo(((LocationPoint)voidSpacing.Location).Point, 1e-9));
            Assert.True(XYZ.BasisX.IsAlmostEqualTo(voidSpacing.HandOrientation));
            Assert.Equal(6, voidSpacing.LookupParameter("Length").AsDouble(), 9);
        }
    }
}
