using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlvoNo.Revit.SmartFloors.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.SmartFloors
{
    public class VoidSpacingTests
    {
        [Fact]
        public void VoidSpacingDataConfiguration_ThenInsertVoid_ListsTheFolderVoidsByNameAndPlacesTheChosenOne()
        {
            using var model = new SmartFloorsModel();
            string folder = Path.Combine(Path.GetTempPath(), "voids_" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string family in new[] { "Void 20", "Void 30", "M_Gravity_Center" })
                File.WriteAllLines(Path.Combine(folder, family + ".rfa"), new[] { "Category=OST_GenericModel", "FamilyParameter=FAMILY_STRUCT_MATERIAL_TYPE:Integer:2", "InstanceParameter=Length:Double" });
            SmartFloorsModel.WhenShown<LoadSettingsForm>(form =>
            {
                form.textBoxPath.Text = folder;
                form.buttonOk.PerformClick();
            });
            Assert.Equal(Result.Succeeded, model.Run("CommandVoidSpacingDataConfiguration"));
            var panels = new[] { model.AddPanel(0, 0, 1.2, 6, new XYZ(0, 0, 0), new XYZ(10, 0, 0)), model.AddPanel(1.2, 0, 2.4, 6, new XYZ(0, 0, 0), new XYZ(10, 0, 0)) };
            model.UiApp.ActiveUIDocument.Selection.SetElementIds(panels.Select(p => p.Id).ToList());
            List<object> listed = null;
            SmartFloorsModel.WhenShown<InsertVoidSpacingForm>(form =>
            {
                listed = form.comboBoxVoidSpacing.Items.Cast<object>().ToList();
                form.comboBoxVoidSpacing.SelectedItem = "Void 30";
                form.buttonOk.PerformClick();
                if (form.DialogResult == System.Windows.Forms.DialogResult.None)
                    form.Close(); // the void did not load: the user gives up
            });
            var stop = SmartFloorsModel.AnswerMessageBoxes(new List<string>());

            var result = model.Run("InsertVoid");
            stop();

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new object[] { "Void 20", "Void 30" }, listed);
            var voids = new FilteredElementCollector(model.Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
            Assert.Equal(panels, voids.Select(v => v.Host));
            Assert.All(voids, v => Assert.Equal("Void 30", v.Symbol.Name));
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
