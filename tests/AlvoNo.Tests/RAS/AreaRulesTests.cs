using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlvoNo.Revit.RAS.Forms;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.RAS
{
    public class AreaRulesTests
    {
        [Fact]
        public void Configuration_SavesANewPresetThatIsReadBack()
        {
            var model = new RasModel();
            File.Delete(RasModel.UserFile(PreselectedRulesXML.xmlFileName));
            string[] presetsShown = null;
            Result result;
            using (new DialogScript(
                rules =>
                {
                    var grid = DialogScript.Find<DataGridView>(rules, "dgData");
                    presetsShown = ((System.Collections.IEnumerable)DialogScript.Find<ComboBox>(rules, "dimensionPresetComboBox").DataSource).Cast<string>().ToArray();
                    grid.Rows[0].Cells["Value"].Value = "WC";
                    DialogScript.Click(rules, "buttonSaveAs");
                    DialogScript.Click(rules, "buttonClose");
                },
                name =>
                {
                    DialogScript.Find<TextBox>(name, "textBoxValue").Text = "Centre lines";
                    DialogScript.Click(name, "buttonOk");
                }))
                result = model.Run("Configuration");
            var saved = (RulesParametrsSerializationInfo)ApplicationData.DeserializeXml(typeof(RulesParametrsSerializationInfo), PreselectedRulesXML.xmlFileName);
            File.Delete(RasModel.UserFile(PreselectedRulesXML.xmlFileName));

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { "Área utilizável", "Net", "Total" }, presetsShown);
            var preset = saved.rules.Single(r => r.name == "Centre lines");
            Assert.Equal("WC", preset.rulesParameters.RuleParameters[0].ValueString);
        }
    }
}
