using System;
using System.Windows.Forms;
using Ac.Mui;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.RAS.Forms
{
    /// <summary>
    /// Edits where rooms and spaces are placed from (the project or the type tables) and the folder
    /// of the type tables; OK saves them to DataLoadConfiguration.xml, where
    /// Functions.CommonFunctions.GetDataLoadConfigurationSettings reads them.
    /// </summary>
    public partial class LoadSettingsForm : Form
    {
        public UIApplication uiApp;

        public LoadSettingsForm()
        {
            InitializeComponent();
            Localization.SetControlsText(this);
        }

        private void LoadSettingsForm_Load(object sender, EventArgs e)
        {
            DataLoadConfigurationFields settings = Functions.CommonFunctions.GetDataLoadConfigurationSettings();
            checkBoxPlaceRoomFromProject.Checked = settings.RoomFromProject;
            checkBoxPlaceSpaceFromProject.Checked = settings.SpaceFromProject;
            textBoxPath.Text = settings.Path;
        }

        private void buttonDirectory_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = Localization.GetString("messageSelectFolder");
                dialog.SelectedPath = textBoxPath.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxPath.Text = dialog.SelectedPath;
                }
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            DataLoadConfigurationFields settings = new DataLoadConfigurationFields(textBoxPath.Text)
            {
                RoomFromProject = checkBoxPlaceRoomFromProject.Checked,
                SpaceFromProject = checkBoxPlaceSpaceFromProject.Checked,
            };
            ApplicationData.SerializeXml(settings, "DataLoadConfiguration.xml");
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
