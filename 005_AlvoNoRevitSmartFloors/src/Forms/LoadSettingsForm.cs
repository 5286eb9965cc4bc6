using Ac.Mui;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Utilities.AppDomainUtils;
using System;
using System.IO;
using System.Windows.Forms;

namespace AlvoNo.Revit.SmartFloors.Forms
{
    /// <summary>
    /// Edits the folder the void-spacing families are loaded from (DataLoadConfigurationFields),
    /// saved in the user's SmartFloorsVoidSpacingDirectoryConfiguration.xml, where
    /// DirectoryVoidSpacingsExtractor and InsertVoidSpacing read it.
    /// </summary>
    public class LoadSettingsForm : System.Windows.Forms.Form
    {
        public TextBox textBoxPath;
        public Button buttonDirectory;
        public Button buttonOk;
        public Button buttonCancel;

        public LoadSettingsForm()
        {
            InitializeComponent();
            Localization.SetControlsText(this);
            this.Text = Localization.GetString("commandVoidSpacingDataConfiguration");
            this.textBoxPath.Text = ReadConfiguration().Path;
        }

        private void InitializeComponent()
        {
            this.textBoxPath = new TextBox { Name = "textBoxPath", Left = 12, Top = 14, Width = 360 };
            this.buttonDirectory = new Button { Name = "buttonDirectory", Left = 380, Top = 12, Width = 90 };
            this.buttonOk = new Button { Name = "buttonOk", Left = 300, Top = 50, Width = 80 };
            this.buttonCancel = new Button { Name = "buttonCancel", Left = 390, Top = 50, Width = 80, DialogResult = DialogResult.Cancel };
            this.buttonDirectory.Click += buttonDirectory_Click;
            this.buttonOk.Click += buttonOk_Click;
            this.Controls.AddRange(new Control[] { this.textBoxPath, this.buttonDirectory, this.buttonOk, this.buttonCancel });
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(484, 86);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// The saved configuration; without one, the "Metric" folder of the component library.
        /// </summary>
        private static DataLoadConfigurationFields ReadConfiguration()
        {
            DataLoadConfigurationFields fields = null;
            try
            {
                fields = (DataLoadConfigurationFields)ApplicationData.DeserializeXml(typeof(DataLoadConfigurationFields), GlobalParameters.DataLoadConfigurationFile);
            }
            catch { }
            return fields ?? new DataLoadConfigurationFields(Path.Combine(ConfigAppDomain.GetComponentLibaryPath(), "Metric"));
        }

        private void buttonDirectory_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { Description = Localization.GetString("messageSelectFolder"), SelectedPath = this.textBoxPath.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.textBoxPath.Text = dialog.SelectedPath;
                }
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            ApplicationData.SerializeXml(new DataLoadConfigurationFields(this.textBoxPath.Text.Trim()), GlobalParameters.DataLoadConfigurationFile);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
