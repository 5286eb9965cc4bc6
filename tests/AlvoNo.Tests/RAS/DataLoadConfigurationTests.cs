using System.IO;
using AlvoNo.Revit.RAS.Functions;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class DataLoadConfigurationTests
    {
        [Fact]
        public void DataLoadConfiguration_SavesWhatTheDialogHoldsOnOkAndNothingOnCancel()
        {
            var model = new RasModel();
            File.Delete(RasModel.UserFile("DataLoadConfiguration.xml"));
            Result cancelled;
            using (new DialogScript(form => DialogScript.Click(form, "buttonCancel")))
                cancelled = model.Run("CommandDataLoadConfigurationn");
            bool savedOnCancel = File.Exists(RasModel.UserFile("DataLoadConfiguration.xml"));

            Result result;
            using (var script = new DialogScript(form =>
            {
                DialogScript.Find<System.Windows.Forms.CheckBox>(form, "checkBoxPlaceRoomFromProject").Checked = true;
                DialogScript.Find<System.Windows.Forms.TextBox>(form, "textBoxPath").Text = "/tmp/types";
                DialogScript.Click(form, "buttonOk");
            }))
                result = model.Run("CommandDataLoadConfigurationn");
            var saved = CommonFunctions.GetDataLoadConfigurationSettings();
            File.Delete(RasModel.UserFile("DataLoadConfiguration.xml"));

            Assert.Equal(Result.Cancelled, cancelled);
            Assert.False(savedOnCancel);
            Assert.Equal(Result.Succeeded, result);
            Assert.True(saved.RoomFromProject);
            Assert.False(saved.SpaceFromProject);
            Assert.Equal("/tmp/types", saved.Path);
        }
    }
}
