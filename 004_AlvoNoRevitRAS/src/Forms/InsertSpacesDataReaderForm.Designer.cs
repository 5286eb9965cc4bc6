namespace AlvoNo.Revit.RAS.Forms
{
    partial class InsertSpacesDataReaderForm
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
            this.tableLayoutPanelSuper = new System.Windows.Forms.TableLayoutPanel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonCreateProjectParameters = new System.Windows.Forms.Button();
            this.buttonAutomaticalyInsert = new System.Windows.Forms.Button();
            this.tableLayoutPanelOKCancel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonInsertBySelectedRoom = new System.Windows.Forms.Button();
            this.dataReader = new AlvoNo.Revit.Extentions.Common.Controls.DataReaderControl();
            this.tableLayoutPanelOKCancel.SuspendLayout();
            this.tableLayoutPanelSuper.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelSuper
            // 
            this.tableLayoutPanelSuper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelSuper.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.tableLayoutPanelSuper.AutoSize = true;
            this.tableLayoutPanelSuper.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelSuper.ColumnCount = 1;
            this.tableLayoutPanelSuper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSuper.Controls.Add(this.dataReader, 0, 0);
            this.tableLayoutPanelSuper.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanelSuper.Name = "tableLayoutPanelSuper";
            this.tableLayoutPanelSuper.RowCount = 1;
            this.tableLayoutPanelSuper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSuper.Size = new System.Drawing.Size(1140, 415);
            this.tableLayoutPanelSuper.TabIndex = 10;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonOk.AutoSize = true;
            this.buttonOk.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonOk.Location = new System.Drawing.Point(340, 3);
            this.buttonOk.MinimumSize = new System.Drawing.Size(80, 23);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(80, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonCancel.Location = new System.Drawing.Point(426, 3);
            this.buttonCancel.MinimumSize = new System.Drawing.Size(80, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonCreateProjectParameters
            // 
            this.buttonCreateProjectParameters.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonCreateProjectParameters.AutoSize = true;
            this.buttonCreateProjectParameters.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonCreateProjectParameters.Location = new System.Drawing.Point(254, 3);
            this.buttonCreateProjectParameters.MinimumSize = new System.Drawing.Size(80, 23);
            this.buttonCreateProjectParameters.Name = "buttonCreateProjectParameters";
            this.buttonCreateProjectParameters.Size = new System.Drawing.Size(80, 23);
            this.buttonCreateProjectParameters.TabIndex = 2;
            this.buttonCreateProjectParameters.Text = "Insert";
            this.buttonCreateProjectParameters.UseVisualStyleBackColor = true;
            this.buttonCreateProjectParameters.Click += new System.EventHandler(this.buttonCreateProjectParameters_Click);
            // 
            // buttonAutomaticalyInsert
            // 
            this.buttonAutomaticalyInsert.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonAutomaticalyInsert.AutoSize = true;
            this.buttonAutomaticalyInsert.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonAutomaticalyInsert.Location = new System.Drawing.Point(3, 3);
            this.buttonAutomaticalyInsert.MinimumSize = new System.Drawing.Size(80, 23);
            this.buttonAutomaticalyInsert.Name = "buttonAutomaticalyInsert";
            this.buttonAutomaticalyInsert.Size = new System.Drawing.Size(106, 23);
            this.buttonAutomaticalyInsert.TabIndex = 3;
            this.buttonAutomaticalyInsert.Text = "Automaticaly Insert";
            this.buttonAutomaticalyInsert.UseVisualStyleBackColor = true;
            this.buttonAutomaticalyInsert.Click += new System.EventHandler(this.buttonAutomaticalyInsert_Click);
            // 
            // dataReader
            // 
            this.dataReader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataReader.Margin = new System.Windows.Forms.Padding(0);
            this.dataReader.UiApp = null;
            this.dataReader.Location = new System.Drawing.Point(0, -1);
            this.dataReader.bidBrowser.tableLayoutPanel4.Controls.Add(this.tableLayoutPanelOKCancel, 4, 0);
            this.dataReader.MustContainWord = null;
            this.dataReader.Name = "dataReader";
            this.dataReader.Size = new System.Drawing.Size(1140, 421);
            this.dataReader.TabIndex = 0;
            // 
            // tableLayoutPanelOKCancel
            // 
            this.tableLayoutPanelOKCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.tableLayoutPanelOKCancel.AutoSize = true;
            this.tableLayoutPanelOKCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelOKCancel.ColumnCount = 5;
            this.tableLayoutPanelOKCancel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelOKCancel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelOKCancel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelOKCancel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelOKCancel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelOKCancel.Controls.Add(this.buttonCancel, 4, 0);
            this.tableLayoutPanelOKCancel.Controls.Add(this.buttonAutomaticalyInsert, 0, 0);
            this.tableLayoutPanelOKCancel.Controls.Add(this.buttonOk, 3, 0);
            this.tableLayoutPanelOKCancel.Controls.Add(this.buttonCreateProjectParameters, 2, 0);
            this.tableLayoutPanelOKCancel.Controls.Add(this.buttonInsertBySelectedRoom, 1, 0);
            this.tableLayoutPanelOKCancel.Location = new System.Drawing.Point(632, 384);
            this.tableLayoutPanelOKCancel.Name = "tableLayoutPanel2";
            this.tableLayoutPanelOKCancel.RowCount = 1;
            this.tableLayoutPanelOKCancel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelOKCancel.Size = new System.Drawing.Size(509, 29);
            this.tableLayoutPanelOKCancel.TabIndex = 12;
            // 
            // buttonInsertBySelectedRoom
            // 
            this.buttonInsertBySelectedRoom.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonInsertBySelectedRoom.AutoSize = true;
            this.buttonInsertBySelectedRoom.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonInsertBySelectedRoom.Location = new System.Drawing.Point(115, 3);
            this.buttonInsertBySelectedRoom.MinimumSize = new System.Drawing.Size(80, 23);
            this.buttonInsertBySelectedRoom.Name = "buttonInsertBySelectedRoom";
            this.buttonInsertBySelectedRoom.Size = new System.Drawing.Size(133, 23);
            this.buttonInsertBySelectedRoom.TabIndex = 4;
            this.buttonInsertBySelectedRoom.Text = "Insert by Selected Room";
            this.buttonInsertBySelectedRoom.UseVisualStyleBackColor = true;
            this.buttonInsertBySelectedRoom.Click += new System.EventHandler(this.buttonInsertBySelectedRoom_Click);
            // 
            // InsertSpacesDataReaderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1140, 415);
            this.Controls.Add(this.tableLayoutPanelSuper);
            this.Name = "InsertSpacesDataReaderForm";
            this.ShowIcon = false;
            this.Text = "RoomsDataReaderForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataReaderForm_FormClosing);
            this.Load += new System.EventHandler(this.DataReaderForm_Load);
            this.tableLayoutPanelOKCancel.ResumeLayout(false);
            this.tableLayoutPanelOKCancel.PerformLayout();
            this.tableLayoutPanelSuper.ResumeLayout(false);
            this.tableLayoutPanelSuper.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSuper;
        public AlvoNo.Revit.Extentions.Common.Controls.DataReaderControl dataReader;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonCreateProjectParameters;
        private System.Windows.Forms.Button buttonAutomaticalyInsert;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOKCancel;
        private System.Windows.Forms.Button buttonInsertBySelectedRoom;
    }
}
