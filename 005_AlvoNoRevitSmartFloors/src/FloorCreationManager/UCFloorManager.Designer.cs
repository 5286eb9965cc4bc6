namespace AlvoNo.Revit.SmartFloors.FloorCreationManager
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class UCFloorManager
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanelButtons;
        private Button buttonPlaceFloors;
        private Button buttonUpdateGeometry;
        private Button buttonUpdateByConfiguration;
        private FlowLayoutPanel flowLayoutPanelColorValues;
        private GroupBox groupBoxLegend;

        private void InitializeComponent()
        {
            this.tableLayoutPanelButtons = new TableLayoutPanel();
            this.buttonPlaceFloors = new Button();
            this.buttonUpdateGeometry = new Button();
            this.buttonUpdateByConfiguration = new Button();
            this.flowLayoutPanelColorValues = new FlowLayoutPanel();
            this.groupBoxLegend = new GroupBox();
            this.tableLayoutPanelButtons.SuspendLayout();
            this.groupBoxLegend.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelButtons
            // 
            this.tableLayoutPanelButtons.AutoSize = true;
            this.tableLayoutPanelButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelButtons.ColumnCount = 1;
            this.tableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelButtons.Controls.Add(this.buttonPlaceFloors, 0, 0);
            this.tableLayoutPanelButtons.Controls.Add(this.buttonUpdateGeometry, 0, 1);
            this.tableLayoutPanelButtons.Controls.Add(this.buttonUpdateByConfiguration, 0, 2);
            this.tableLayoutPanelButtons.Controls.Add(this.groupBoxLegend, 0, 3);
            this.tableLayoutPanelButtons.Dock = DockStyle.Fill;
            this.tableLayoutPanelButtons.Location = new Point(0, 0);
            this.tableLayoutPanelButtons.Name = "tableLayoutPanelButtons";
            this.tableLayoutPanelButtons.RowCount = 4;
            this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle());
            this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanelButtons.Size = new Size(210, 210);
            this.tableLayoutPanelButtons.TabIndex = 0;
            // 
            // buttonPlaceFloors
            // 
            this.buttonPlaceFloors.AutoSize = true;
            this.buttonPlaceFloors.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonPlaceFloors.Dock = DockStyle.Fill;
            this.buttonPlaceFloors.Enabled = false;
            this.buttonPlaceFloors.Location = new Point(3, 3);
            this.buttonPlaceFloors.MinimumSize = new Size(80, 23);
            this.buttonPlaceFloors.Name = "buttonPlaceFloors";
            this.buttonPlaceFloors.Size = new Size(204, 23);
            this.buttonPlaceFloors.TabIndex = 0;
            this.buttonPlaceFloors.Text = "Place Floors";
            this.buttonPlaceFloors.UseVisualStyleBackColor = true;
            this.buttonPlaceFloors.Visible = false;
            // 
            // buttonUpdateGeometry
            // 
            this.buttonUpdateGeometry.AutoSize = true;
            this.buttonUpdateGeometry.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonUpdateGeometry.Dock = DockStyle.Fill;
            this.buttonUpdateGeometry.Enabled = false;
            this.buttonUpdateGeometry.Location = new Point(3, 32);
            this.buttonUpdateGeometry.MinimumSize = new Size(80, 23);
            this.buttonUpdateGeometry.Name = "buttonUpdateGeometry";
            this.buttonUpdateGeometry.Size = new Size(204, 23);
            this.buttonUpdateGeometry.TabIndex = 1;
            this.buttonUpdateGeometry.Text = "Update Floor Geometry";
            this.buttonUpdateGeometry.UseVisualStyleBackColor = true;
            // 
            // buttonUpdateByConfiguration
            // 
            this.buttonUpdateByConfiguration.AutoSize = true;
            this.buttonUpdateByConfiguration.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.buttonUpdateByConfiguration.Dock = DockStyle.Top;
            this.buttonUpdateByConfiguration.Enabled = false;
            this.buttonUpdateByConfiguration.Location = new Point(3, 61);
            this.buttonUpdateByConfiguration.MinimumSize = new Size(80, 23);
            this.buttonUpdateByConfiguration.Name = "buttonUpdateByConfiguration";
            this.buttonUpdateByConfiguration.Size = new Size(204, 23);
            this.buttonUpdateByConfiguration.TabIndex = 2;
            this.buttonUpdateByConfiguration.Text = "Update Floor by Current Configuration";
            this.buttonUpdateByConfiguration.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanelColorValues
            // 
            this.flowLayoutPanelColorValues.AutoSize = true;
            this.flowLayoutPanelColorValues.Dock = DockStyle.Fill;
            this.flowLayoutPanelColorValues.FlowDirection = FlowDirection.TopDown;
            this.flowLayoutPanelColorValues.Location = new Point(3, 16);
            this.flowLayoutPanelColorValues.Name = "flowLayoutPanelColorValues";
            this.flowLayoutPanelColorValues.Size = new Size(198, 0);
            this.flowLayoutPanelColorValues.TabIndex = 3;
            this.flowLayoutPanelColorValues.WrapContents = false;
            // 
            // groupBoxLegend
            // 
            this.groupBoxLegend.AutoSize = true;
            this.groupBoxLegend.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.groupBoxLegend.Controls.Add(this.flowLayoutPanelColorValues);
            this.groupBoxLegend.Dock = DockStyle.Bottom;
            this.groupBoxLegend.Location = new Point(3, 188);
            this.groupBoxLegend.Name = "groupBoxLegend";
            this.groupBoxLegend.Size = new Size(204, 19);
            this.groupBoxLegend.TabIndex = 4;
            this.groupBoxLegend.TabStop = false;
            this.groupBoxLegend.Text = "Legend";
            // 
            // UCFloorManager
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanelButtons);
            this.Margin = new Padding(0);
            this.Name = "UCFloorManager";
            this.Size = new Size(210, 210);
            this.tableLayoutPanelButtons.ResumeLayout(false);
            this.tableLayoutPanelButtons.PerformLayout();
            this.groupBoxLegend.ResumeLayout(false);
            this.groupBoxLegend.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
