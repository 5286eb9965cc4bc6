namespace AlvoNo.Revit.RAS.Forms
{
    partial class LoadSettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBoxConfiguration = new System.Windows.Forms.GroupBox();
            this.checkBoxPlaceRoomFromProject = new System.Windows.Forms.CheckBox();
            this.checkBoxPlaceSpaceFromProject = new System.Windows.Forms.CheckBox();
            this.lableFile = new System.Windows.Forms.Label();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.buttonDirectory = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxConfiguration
            // 
            this.groupBoxConfiguration.Controls.Add(this.checkBoxPlaceRoomFromProject);
            this.groupBoxConfiguration.Controls.Add(this.checkBoxPlaceSpaceFromProject);
            this.groupBoxConfiguration.Controls.Add(this.lableFile);
            this.groupBoxConfiguration.Controls.Add(this.textBoxPath);
            this.groupBoxConfiguration.Controls.Add(this.buttonDirectory);
            this.groupBoxConfiguration.Location = new System.Drawing.Point(12, 12);
            this.groupBoxConfiguration.Name = "groupBoxConfiguration";
            this.groupBoxConfiguration.Size = new System.Drawing.Size(400, 110);
            // 
            // checkBoxPlaceRoomFromProject
            // 
            this.checkBoxPlaceRoomFromProject.Location = new System.Drawing.Point(10, 20);
            this.checkBoxPlaceRoomFromProject.Name = "checkBoxPlaceRoomFromProject";
            this.checkBoxPlaceRoomFromProject.Size = new System.Drawing.Size(380, 20);
            // 
            // checkBoxPlaceSpaceFromProject
            // 
            this.checkBoxPlaceSpaceFromProject.Location = new System.Drawing.Point(10, 45);
            this.checkBoxPlaceSpaceFromProject.Name = "checkBoxPlaceSpaceFromProject";
            this.checkBoxPlaceSpaceFromProject.Size = new System.Drawing.Size(380, 20);
            // 
            // lableFile
            // 
            this.lableFile.Location = new System.Drawing.Point(10, 75);
            this.lableFile.Name = "lableFile";
            this.lableFile.Size = new System.Drawing.Size(40, 20);
            // 
            // textBoxPath
            // 
            this.textBoxPath.Location = new System.Drawing.Point(55, 72);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Size = new System.Drawing.Size(300, 20);
            // 
            // buttonDirectory
            // 
            this.buttonDirectory.Location = new System.Drawing.Point(360, 71);
            this.buttonDirectory.Name = "buttonDirectory";
            this.buttonDirectory.Size = new System.Drawing.Size(30, 22);
            this.buttonDirectory.Click += new System.EventHandler(this.buttonDirectory_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(256, 130);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(337, 130);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            // 
            // LoadSettingsForm
            // 
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(424, 165);
            this.Controls.Add(this.groupBoxConfiguration);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.LoadSettingsForm_Load);
            this.groupBoxConfiguration.ResumeLayout(false);
            this.groupBoxConfiguration.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxConfiguration;
        private System.Windows.Forms.CheckBox checkBoxPlaceRoomFromProject;
        private System.Windows.Forms.CheckBox checkBoxPlaceSpaceFromProject;
        private System.Windows.Forms.Label lableFile;
        private System.Windows.Forms.TextBox textBoxPath;
        private System.Windows.Forms.Button buttonDirectory;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
    }
}
