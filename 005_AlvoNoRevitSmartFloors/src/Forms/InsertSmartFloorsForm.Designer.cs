using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using AlvoNo.Revit.Extentions;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Revit.SmartFloors.Forms;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.ProgressBar;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Form = System.Windows.Forms.Form;
using Color = System.Drawing.Color;
using System.Xml.Serialization;


namespace AlvoNo.Revit.SmartFloors.Forms
{
    public partial class InsertSmartFloorsForm : Form, IF1Help
    {
        /// <summary>
        /// Builds the dialog's controls and wires their event handlers. Layout stays suspended
        /// until every control is added, and "End" starts checked. Manual start position places the
        /// dialog at (100, 100).
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            buttonBaseSupport = new Button();
            buttonEndSupport = new Button();
            buttonBaseDirection = new Button();
            buttonEndPoint = new Button();
            radioButtonEnd = new RadioButton();
            radioButtonMiddle = new RadioButton();
            radioButtonBegining = new RadioButton();
            tableLayoutPanel2 = new TableLayoutPanel();
            groupBoxSettings = new GroupBox();
            tableLayoutPanel16 = new TableLayoutPanel();
            labelCastInPlaceFloorPosition = new Label();
            labelFloorThickness = new Label();
            textBoxSmartFloorOffset = new TextBox();
            labelFloorOffset = new Label();
            labelPrecastFloortType = new Label();
            labelSelectVoidSpacing = new Label();
            comboBoxLevel = new ComboBox();
            labelLevel = new Label();
            labelCastInPlaceFloortType = new Label();
            textBoxlFloorPanelMaxLength = new TextBox();
            labelFloorPanelMaxLength = new Label();
            comboBoxPrecastFloorType = new ComboBox();
            comboBoxSlectVoidSpacing = new ComboBox();
            labelHole = new Label();
            labelCastInPlace = new Label();
            tableLayoutPanel8 = new TableLayoutPanel();
            labelFormulaLayputLength = new Label();
            labelEquals = new Label();
            tableLayoutPanel10 = new TableLayoutPanel();
            labelX = new Label();
            textBoxNumberOfFloorsToInsert = new TextBox();
            labelCurrentPanelWidth = new Label();
            tableLayoutPanel9 = new TableLayoutPanel();
            buttonDecrease = new Button();
            buttonAdd = new Button();
            labelPrecastFloorThickness = new Label();
            labelCastFloorThickness = new Label();
            checkBoxInserHolesPrecast = new CheckBox();
            labelCalculatedLayoutLength = new Label();
            labelLayoutLengthText = new Label();
            comboBoxCastInPlaceFloortType = new ComboBox();
            groupBoxLengthWidth = new GroupBox();
            tableLayoutPanel15 = new TableLayoutPanel();
            labelLengthParameter = new Label();
            labelWidthParameter = new Label();
            textBoxWidth = new TextBox();
            labelPanelWidth = new Label();
            labelFloorPanelLenght = new Label();
            labelPanelLength = new Label();
            labelWidthParameterUnits = new Label();
            buttonWidthParameter = new Button();
            buttonLenghtParameter = new Button();
            labelLengthParameterUnits = new Label();
            groupBoxSupports = new GroupBox();
            tableLayoutPanel14 = new TableLayoutPanel();
            labelSmartFloorsSelect = new Label();
            labelWallType = new Label();
            labelInposition = new Label();
            labelEndFieldWallName = new Label();
            labelBaseDirectionWallName = new Label();
            labelEndSupportWallName = new Label();
            labelBaseSupportWallName = new Label();
            textBoxInpositionBase = new TextBox();
            buttonLoadSettings = new Button();
            buttonSaveSettings = new Button();
            textBoxInpositionField = new TextBox();
            textBoxInpositionEnd = new TextBox();
            textBoxInpositionDirection = new TextBox();
            tableLayoutGroupName = new TableLayoutPanel();
            textBoxSmartFloorGroupId = new TextBox();
            comboBoxExistingGroups = new ComboBox();
            labelSmartFloorGroupId = new Label();
            tableLayoutPanel13 = new TableLayoutPanel();
            buttonDeleteGroup = new Button();
            buttonAdjustView = new Button();
            buttonCreate = new Button();
            buttonOk = new Button();
            buttonCancel = new Button();
            tableLayoutPanel3 = new TableLayoutPanel();
            tableLayoutPanel4 = new TableLayoutPanel();
            textBox5 = new TextBox();
            label1 = new Label();
            tableLayoutPanel5 = new TableLayoutPanel();
            tableLayoutPanel6 = new TableLayoutPanel();
            textBox6 = new TextBox();
            label2 = new Label();
            tableLayoutPanel7 = new TableLayoutPanel();
            tableLayoutPanel11 = new TableLayoutPanel();
            tableLayoutPanel12 = new TableLayoutPanel();
            statusStripInformation = new StatusStrip();
            toolStripDropDownButton1 = new ToolStripDropDownButton();
            toolStripStatusLabelMessage = new ToolStripStatusLabel();
            toolStripStatusLabelInformation = new ToolStripStatusLabel();
            tableLayoutPanel2.SuspendLayout();
            groupBoxSettings.SuspendLayout();
            tableLayoutPanel16.SuspendLayout();
            tableLayoutPanel8.SuspendLayout();
            tableLayoutPanel10.SuspendLayout();
            tableLayoutPanel9.SuspendLayout();
            groupBoxLengthWidth.SuspendLayout();
            tableLayoutPanel15.SuspendLayout();
            groupBoxSupports.SuspendLayout();
            tableLayoutPanel14.SuspendLayout();
            tableLayoutGroupName.SuspendLayout();
            tableLayoutPanel13.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            tableLayoutPanel6.SuspendLayout();
            tableLayoutPanel12.SuspendLayout();
            statusStripInformation.SuspendLayout();
            SuspendLayout();
            //
            // tableLayoutPanel1
            //
            tableLayoutPanel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Location = new System.Drawing.Point(274, 665);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(0, 0);
            tableLayoutPanel1.TabIndex = 0;
            //
            // buttonBaseSupport
            //
            buttonBaseSupport.AutoSize = true;
            buttonBaseSupport.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonBaseSupport.Dock = DockStyle.Fill;
            buttonBaseSupport.Location = new System.Drawing.Point(3, 20);
            buttonBaseSupport.MinimumSize = new System.Drawing.Size(115, 23);
            buttonBaseSupport.Name = "buttonBaseSupport";
            buttonBaseSupport.Size = new System.Drawing.Size(154, 23);
            buttonBaseSupport.TabIndex = 1;
            buttonBaseSupport.Text = "Start Support";
            buttonBaseSupport.UseVisualStyleBackColor = true;
            buttonBaseSupport.Click += ButtonBaseSupport_Click;
            //
            // buttonEndSupport
            //
            buttonEndSupport.AutoSize = true;
            buttonEndSupport.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonEndSupport.Dock = DockStyle.Fill;
            buttonEndSupport.Location = new System.Drawing.Point(3, 49);
            buttonEndSupport.MinimumSize = new System.Drawing.Size(115, 23);
            buttonEndSupport.Name = "buttonEndSupport";
            buttonEndSupport.Size = new System.Drawing.Size(154, 23);
            buttonEndSupport.TabIndex = 2;
            buttonEndSupport.Text = "End Support";
            buttonEndSupport.UseVisualStyleBackColor = true;
            buttonEndSupport.Click += ButtonEndSupport_Click;
            //
            // buttonBaseDirection
            //
            buttonBaseDirection.AutoSize = true;
            buttonBaseDirection.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonBaseDirection.Dock = DockStyle.Fill;
            buttonBaseDirection.Location = new System.Drawing.Point(3, 78);
            buttonBaseDirection.MinimumSize = new System.Drawing.Size(115, 23);
            buttonBaseDirection.Name = "buttonBaseDirection";
            buttonBaseDirection.Size = new System.Drawing.Size(154, 23);
            buttonBaseDirection.TabIndex = 3;
            buttonBaseDirection.Text = "Layout Beginning";
            buttonBaseDirection.UseVisualStyleBackColor = true;
            buttonBaseDirection.Click += ButtonBaseDirection_Click;
            //
            // buttonEndPoint
            //
            buttonEndPoint.AutoSize = true;
            buttonEndPoint.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonEndPoint.Dock = DockStyle.Fill;
            buttonEndPoint.Location = new System.Drawing.Point(3, 107);
            buttonEndPoint.MinimumSize = new System.Drawing.Size(115, 23);
            buttonEndPoint.Name = "buttonEndPoint";
            buttonEndPoint.Size = new System.Drawing.Size(154, 23);
            buttonEndPoint.TabIndex = 4;
            buttonEndPoint.Text = "Layout End";
            buttonEndPoint.UseVisualStyleBackColor = true;
            buttonEndPoint.Click += ButtonEndPoint_Click;
            //
            // radioButtonEnd
            //
            radioButtonEnd.Anchor = AnchorStyles.None;
            radioButtonEnd.AutoSize = true;
            radioButtonEnd.Checked = true;
            radioButtonEnd.Location = new System.Drawing.Point(143, 3);
            radioButtonEnd.Name = "radioButtonEnd";
            radioButtonEnd.Size = new System.Drawing.Size(44, 17);
            radioButtonEnd.TabIndex = 2;
            radioButtonEnd.TabStop = true;
            radioButtonEnd.Text = "End";
            radioButtonEnd.UseVisualStyleBackColor = true;
            radioButtonEnd.CheckedChanged += RadioButtonEnd_CheckedChanged;
            //
            // radioButtonMiddle
            //
            radioButtonMiddle.Anchor = AnchorStyles.None;
            radioButtonMiddle.AutoSize = true;
            radioButtonMiddle.Location = new System.Drawing.Point(81, 3);
            radioButtonMiddle.Name = "radioButtonMiddle";
            radioButtonMiddle.Size = new System.Drawing.Size(56, 17);
            radioButtonMiddle.TabIndex = 1;
            radioButtonMiddle.TabStop = true;
            radioButtonMiddle.Text = "Middle";
            radioButtonMiddle.UseVisualStyleBackColor = true;
            radioButtonMiddle.CheckedChanged += RadioButtonMiddle_CheckedChanged;
            //
            // radioButtonBegining
            //
            radioButtonBegining.Anchor = AnchorStyles.None;
            radioButtonBegining.AutoSize = true;
            radioButtonBegining.Location = new System.Drawing.Point(3, 3);
            radioButtonBegining.Name = "radioButtonBegining";
            radioButtonBegining.Size = new System.Drawing.Size(72, 17);
            radioButtonBegining.TabIndex = 0;
            radioButtonBegining.TabStop = true;
            radioButtonBegining.Text = "Beginning";
            radioButtonBegining.UseVisualStyleBackColor = true;
            radioButtonBegining.CheckedChanged += RadioButtonBegining_CheckedChanged;
            //
            // tableLayoutPanel2
            //
            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel2.ColumnCount = 4;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.Controls.Add(groupBoxSettings, 0, 3);
            tableLayoutPanel2.Controls.Add(groupBoxLengthWidth, 0, 2);
            tableLayoutPanel2.Controls.Add(groupBoxSupports, 0, 1);
            tableLayoutPanel2.Controls.Add(tableLayoutGroupName, 1, 0);
            tableLayoutPanel2.Controls.Add(labelSmartFloorGroupId, 0, 0);
            tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 4;
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.Size = new System.Drawing.Size(551, 587);
            tableLayoutPanel2.TabIndex = 10;
            //
            // groupBoxSettings
            //
            groupBoxSettings.AutoSize = true;
            groupBoxSettings.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel2.SetColumnSpan(groupBoxSettings, 4);
            groupBoxSettings.Controls.Add(tableLayoutPanel16);
            groupBoxSettings.Dock = DockStyle.Fill;
            groupBoxSettings.Location = new System.Drawing.Point(3, 277);
            groupBoxSettings.Name = "groupBoxSettings";
            groupBoxSettings.Size = new System.Drawing.Size(545, 307);
            groupBoxSettings.TabIndex = 22;
            groupBoxSettings.TabStop = false;
            groupBoxSettings.Text = "Settings";
            //
            // tableLayoutPanel16
            //
            tableLayoutPanel16.AutoSize = true;
            tableLayoutPanel16.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel16.ColumnCount = 4;
            tableLayoutPanel16.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tableLayoutPanel16.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 210F));
            tableLayoutPanel16.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel16.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel16.Controls.Add(labelCastInPlaceFloorPosition, 0, 4);
            tableLayoutPanel16.Controls.Add(labelFloorThickness, 2, 0);
            tableLayoutPanel16.Controls.Add(textBoxSmartFloorOffset, 1, 10);
            tableLayoutPanel16.Controls.Add(labelFloorOffset, 0, 10);
            tableLayoutPanel16.Controls.Add(labelPrecastFloortType, 0, 1);
            tableLayoutPanel16.Controls.Add(labelSelectVoidSpacing, 0, 2);
            tableLayoutPanel16.Controls.Add(comboBoxLevel, 1, 9);
            tableLayoutPanel16.Controls.Add(labelLevel, 0, 9);
            tableLayoutPanel16.Controls.Add(labelCastInPlaceFloortType, 0, 3);
            tableLayoutPanel16.Controls.Add(textBoxlFloorPanelMaxLength, 1, 8);
            tableLayoutPanel16.Controls.Add(labelFloorPanelMaxLength, 0, 8);
            tableLayoutPanel16.Controls.Add(comboBoxPrecastFloorType, 1, 1);
            tableLayoutPanel16.Controls.Add(comboBoxSlectVoidSpacing, 1, 2);
            tableLayoutPanel16.Controls.Add(labelHole, 1, 7);
            tableLayoutPanel16.Controls.Add(labelCastInPlace, 0, 7);
            tableLayoutPanel16.Controls.Add(tableLayoutPanel8, 1, 4);
            tableLayoutPanel16.Controls.Add(labelFormulaLayputLength, 3, 6);
            tableLayoutPanel16.Controls.Add(labelEquals, 2, 6);
            tableLayoutPanel16.Controls.Add(tableLayoutPanel10, 1, 6);
            tableLayoutPanel16.Controls.Add(tableLayoutPanel9, 0, 6);
            tableLayoutPanel16.Controls.Add(labelPrecastFloorThickness, 2, 1);
            tableLayoutPanel16.Controls.Add(labelCastFloorThickness, 2, 3);
            tableLayoutPanel16.Controls.Add(checkBoxInserHolesPrecast, 3, 2);
            tableLayoutPanel16.Controls.Add(labelCalculatedLayoutLength, 0, 5);
            tableLayoutPanel16.Controls.Add(labelLayoutLengthText, 1, 5);
            tableLayoutPanel16.Controls.Add(comboBoxCastInPlaceFloortType, 1, 3);
            tableLayoutPanel16.Dock = DockStyle.Fill;
            tableLayoutPanel16.Location = new System.Drawing.Point(3, 16);
            tableLayoutPanel16.Name = "tableLayoutPanel16";
            tableLayoutPanel16.RowCount = 11;
            tableLayoutPanel16.RowStyles.Add(new RowStyle());
            tableLayoutPanel16.RowStyles.Add(new RowStyle());
            tableLayoutPanel16.RowStyles.Add(new RowStyle());
            tableLayoutPanel16.RowStyles.Add(new RowStyle());
            tableLayoutPanel16.RowStyles.Add(new RowStyle());
            tableLayoutPanel16.RowStyles.Add(new RowStyle());
            tableLayoutPanel16.RowStyles.Add(new RowStyle());
            tableLayoutPanel16.RowStyles.Add(new RowStyle());
            tableLayoutPanel16.RowStyles.Add(new RowStyle());
            tableLayoutPanel16.RowStyles.Add(new RowStyle());
            tableLayoutPanel16.RowStyles.Add(new RowStyle());
            tableLayoutPanel16.Size = new System.Drawing.Size(539, 288);
            tableLayoutPanel16.TabIndex = 23;
            //
            // labelCastInPlaceFloorPosition
            //
            labelCastInPlaceFloorPosition.Anchor = AnchorStyles.Left;
            labelCastInPlaceFloorPosition.AutoSize = true;
            labelCastInPlaceFloorPosition.Location = new System.Drawing.Point(3, 106);
            labelCastInPlaceFloorPosition.Name = "labelCastInPlaceFloorPosition";
            labelCastInPlaceFloorPosition.Size = new System.Drawing.Size(135, 13);
            labelCastInPlaceFloorPosition.TabIndex = 20;
            labelCastInPlaceFloorPosition.Text = "Cast in Place Floor Position";
            //
            // labelFloorThickness
            //
            labelFloorThickness.Anchor = AnchorStyles.Left;
            labelFloorThickness.AutoSize = true;
            labelFloorThickness.Location = new System.Drawing.Point(373, 0);
            labelFloorThickness.Name = "labelFloorThickness";
            labelFloorThickness.Padding = new Padding(0, 4, 0, 0);
            labelFloorThickness.Size = new System.Drawing.Size(56, 17);
            labelFloorThickness.TabIndex = 19;
            labelFloorThickness.Text = "Thickness";
            //
            // textBoxSmartFloorOffset
            //
            textBoxSmartFloorOffset.Anchor = AnchorStyles.Left;
            textBoxSmartFloorOffset.Location = new System.Drawing.Point(163, 265);
            textBoxSmartFloorOffset.Name = "textBoxSmartFloorOffset";
            textBoxSmartFloorOffset.Size = new System.Drawing.Size(70, 20);
            textBoxSmartFloorOffset.TabIndex = 18;
            textBoxSmartFloorOffset.TextChanged += TextBoxSmartFloorOffset_TextChanged;
            //
            // labelFloorOffset
            //
            labelFloorOffset.Anchor = AnchorStyles.Left;
            labelFloorOffset.AutoSize = true;
            labelFloorOffset.Location = new System.Drawing.Point(3, 268);
            labelFloorOffset.Name = "labelFloorOffset";
            labelFloorOffset.Size = new System.Drawing.Size(61, 13);
            labelFloorOffset.TabIndex = 28;
            labelFloorOffset.Text = "Floor Offset";
            //
            // labelPrecastFloortType
            //
            labelPrecastFloortType.Anchor = AnchorStyles.Left;
            labelPrecastFloortType.AutoSize = true;
            labelPrecastFloortType.Location = new System.Drawing.Point(3, 24);
            labelPrecastFloortType.Name = "labelPrecastFloortType";
            labelPrecastFloortType.Size = new System.Drawing.Size(89, 13);
            labelPrecastFloortType.TabIndex = 12;
            labelPrecastFloortType.Text = "Precast floor type";
            //
            // labelSelectVoidSpacing
            //
            labelSelectVoidSpacing.Anchor = AnchorStyles.Left;
            labelSelectVoidSpacing.AutoSize = true;
            labelSelectVoidSpacing.Location = new System.Drawing.Point(3, 51);
            labelSelectVoidSpacing.Name = "labelSelectVoidSpacing";
            labelSelectVoidSpacing.Size = new System.Drawing.Size(130, 13);
            labelSelectVoidSpacing.TabIndex = 31;
            labelSelectVoidSpacing.Text = "Select Void Spacing Type";
            //
            // comboBoxLevel
            //
            comboBoxLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxLevel.FormattingEnabled = true;
            comboBoxLevel.Location = new System.Drawing.Point(163, 238);
            comboBoxLevel.Name = "comboBoxLevel";
            comboBoxLevel.Size = new System.Drawing.Size(204, 21);
            comboBoxLevel.TabIndex = 29;
            comboBoxLevel.SelectedIndexChanged += comboBoxLevel_SelectedIndexChanged;
            //
            // labelLevel
            //
            labelLevel.Anchor = AnchorStyles.Left;
            labelLevel.AutoSize = true;
            labelLevel.Location = new System.Drawing.Point(3, 242);
            labelLevel.Name = "labelLevel";
            labelLevel.Size = new System.Drawing.Size(91, 13);
            labelLevel.TabIndex = 27;
            labelLevel.Text = "SmartFloors Level";
            //
            // labelCastInPlaceFloortType
            //
            labelCastInPlaceFloortType.Anchor = AnchorStyles.Left;
            labelCastInPlaceFloortType.AutoSize = true;
            labelCastInPlaceFloortType.Location = new System.Drawing.Point(3, 78);
            labelCastInPlaceFloortType.Name = "labelCastInPlaceFloortType";
            labelCastInPlaceFloortType.Size = new System.Drawing.Size(122, 13);
            labelCastInPlaceFloortType.TabIndex = 16;
            labelCastInPlaceFloortType.Text = "Cast in Place Floor Type";
            //
            // textBoxlFloorPanelMaxLength
            //
            textBoxlFloorPanelMaxLength.Anchor = AnchorStyles.Left;
            textBoxlFloorPanelMaxLength.Location = new System.Drawing.Point(163, 212);
            textBoxlFloorPanelMaxLength.Margin = new Padding(3, 10, 3, 3);
            textBoxlFloorPanelMaxLength.Name = "textBoxlFloorPanelMaxLength";
            textBoxlFloorPanelMaxLength.Size = new System.Drawing.Size(70, 20);
            textBoxlFloorPanelMaxLength.TabIndex = 13;
            //
            // labelFloorPanelMaxLength
            //
            labelFloorPanelMaxLength.Anchor = AnchorStyles.Left;
            labelFloorPanelMaxLength.AutoSize = true;
            labelFloorPanelMaxLength.Location = new System.Drawing.Point(3, 217);
            labelFloorPanelMaxLength.Margin = new Padding(3, 10, 3, 0);
            labelFloorPanelMaxLength.Name = "labelFloorPanelMaxLength";
            labelFloorPanelMaxLength.Size = new System.Drawing.Size(119, 13);
            labelFloorPanelMaxLength.TabIndex = 12;
            labelFloorPanelMaxLength.Text = "Floor Panel Max Length";
            //
            // comboBoxPrecastFloorType
            //
            comboBoxPrecastFloorType.Dock = DockStyle.Fill;
            comboBoxPrecastFloorType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxPrecastFloorType.FormattingEnabled = true;
            comboBoxPrecastFloorType.Location = new System.Drawing.Point(163, 20);
            comboBoxPrecastFloorType.Name = "comboBoxPrecastFloorType";
            comboBoxPrecastFloorType.Size = new System.Drawing.Size(204, 21);
            comboBoxPrecastFloorType.TabIndex = 15;
            comboBoxPrecastFloorType.SelectedIndexChanged += ComboBoxPrecastFloorType_SelectedIndexChanged;
            //
            // comboBoxSlectVoidSpacing
            //
            comboBoxSlectVoidSpacing.Dock = DockStyle.Fill;
            comboBoxSlectVoidSpacing.FormattingEnabled = true;
            comboBoxSlectVoidSpacing.Location = new System.Drawing.Point(163, 47);
            comboBoxSlectVoidSpacing.Name = "comboBoxSlectVoidSpacing";
            comboBoxSlectVoidSpacing.Size = new System.Drawing.Size(204, 21);
            comboBoxSlectVoidSpacing.TabIndex = 30;
            comboBoxSlectVoidSpacing.SelectedIndexChanged += comboBoxSlectVoidSpacing_SelectedIndexChanged;
            //
            // labelHole
            //
            labelHole.Anchor = AnchorStyles.Left;
            labelHole.AutoSize = true;
            labelHole.BackColor = Color.DarkGray;
            labelHole.Location = new System.Drawing.Point(164, 182);
            labelHole.Margin = new Padding(4, 0, 0, 0);
            labelHole.MinimumSize = new System.Drawing.Size(70, 20);
            labelHole.Name = "labelHole";
            labelHole.Size = new System.Drawing.Size(70, 20);
            labelHole.TabIndex = 25;
            labelHole.TextAlign = ContentAlignment.MiddleLeft;
            //
            // labelCastInPlace
            //
            labelCastInPlace.Anchor = AnchorStyles.Left;
            labelCastInPlace.AutoSize = true;
            labelCastInPlace.Location = new System.Drawing.Point(3, 186);
            labelCastInPlace.Margin = new Padding(3, 2, 3, 0);
            labelCastInPlace.Name = "labelCastInPlace";
            labelCastInPlace.Size = new System.Drawing.Size(100, 13);
            labelCastInPlace.TabIndex = 26;
            labelCastInPlace.Text = "Cast in Place Width";
            //
            // tableLayoutPanel8
            //
            tableLayoutPanel8.AutoSize = true;
            tableLayoutPanel8.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel8.ColumnCount = 3;
            tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel8.Controls.Add(radioButtonEnd, 2, 0);
            tableLayoutPanel8.Controls.Add(radioButtonMiddle, 1, 0);
            tableLayoutPanel8.Controls.Add(radioButtonBegining, 0, 0);
            tableLayoutPanel8.Location = new System.Drawing.Point(163, 101);
            tableLayoutPanel8.Name = "tableLayoutPanel8";
            tableLayoutPanel8.RowCount = 1;
            tableLayoutPanel8.RowStyles.Add(new RowStyle());
            tableLayoutPanel8.Size = new System.Drawing.Size(190, 23);
            tableLayoutPanel8.TabIndex = 18;
            //
            // labelFormulaLayputLength
            //
            labelFormulaLayputLength.Anchor = AnchorStyles.Left;
            labelFormulaLayputLength.AutoSize = true;
            labelFormulaLayputLength.BackColor = Color.DarkGray;
            labelFormulaLayputLength.Location = new System.Drawing.Point(442, 154);
            labelFormulaLayputLength.Margin = new Padding(2, 0, 0, 0);
            labelFormulaLayputLength.MinimumSize = new System.Drawing.Size(70, 20);
            labelFormulaLayputLength.Name = "labelFormulaLayputLength";
            labelFormulaLayputLength.Size = new System.Drawing.Size(70, 20);
            labelFormulaLayputLength.TabIndex = 24;
            labelFormulaLayputLength.TextAlign = ContentAlignment.MiddleLeft;
            //
            // labelEquals
            //
            labelEquals.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            labelEquals.AutoSize = true;
            labelEquals.Location = new System.Drawing.Point(373, 158);
            labelEquals.Name = "labelEquals";
            labelEquals.Size = new System.Drawing.Size(64, 13);
            labelEquals.TabIndex = 19;
            labelEquals.Text = "=";
            labelEquals.TextAlign = ContentAlignment.MiddleCenter;
            //
            // tableLayoutPanel10
            //
            tableLayoutPanel10.AutoSize = true;
            tableLayoutPanel10.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel10.ColumnCount = 3;
            tableLayoutPanel10.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel10.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel10.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel10.Controls.Add(labelX, 1, 0);
            tableLayoutPanel10.Controls.Add(textBoxNumberOfFloorsToInsert, 0, 0);
            tableLayoutPanel10.Controls.Add(labelCurrentPanelWidth, 2, 0);
            tableLayoutPanel10.Dock = DockStyle.Fill;
            tableLayoutPanel10.Location = new System.Drawing.Point(160, 150);
            tableLayoutPanel10.Margin = new Padding(0, 3, 0, 3);
            tableLayoutPanel10.Name = "tableLayoutPanel10";
            tableLayoutPanel10.RowCount = 1;
            tableLayoutPanel10.RowStyles.Add(new RowStyle());
            tableLayoutPanel10.Size = new System.Drawing.Size(210, 29);
            tableLayoutPanel10.TabIndex = 22;
            //
            // labelX
            //
            labelX.Anchor = AnchorStyles.Left;
            labelX.AutoSize = true;
            labelX.Location = new System.Drawing.Point(106, 8);
            labelX.Name = "labelX";
            labelX.Size = new System.Drawing.Size(12, 13);
            labelX.TabIndex = 18;
            labelX.Text = "x";
            labelX.TextAlign = ContentAlignment.MiddleCenter;
            //
            // textBoxNumberOfFloorsToInsert
            //
            textBoxNumberOfFloorsToInsert.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            textBoxNumberOfFloorsToInsert.Location = new System.Drawing.Point(3, 4);
            textBoxNumberOfFloorsToInsert.Name = "textBoxNumberOfFloorsToInsert";
            textBoxNumberOfFloorsToInsert.Size = new System.Drawing.Size(97, 20);
            textBoxNumberOfFloorsToInsert.TabIndex = 21;
            textBoxNumberOfFloorsToInsert.TextChanged += TextBoxNumberOfFloorsToInsert_TextChanged;
            //
            // labelCurrentPanelWidth
            //
            labelCurrentPanelWidth.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            labelCurrentPanelWidth.AutoSize = true;
            labelCurrentPanelWidth.BackColor = Color.DarkGray;
            labelCurrentPanelWidth.Location = new System.Drawing.Point(124, 4);
            labelCurrentPanelWidth.Margin = new Padding(3, 0, 4, 0);
            labelCurrentPanelWidth.MinimumSize = new System.Drawing.Size(70, 20);
            labelCurrentPanelWidth.Name = "labelCurrentPanelWidth";
            labelCurrentPanelWidth.Size = new System.Drawing.Size(82, 20);
            labelCurrentPanelWidth.TabIndex = 23;
            labelCurrentPanelWidth.TextAlign = ContentAlignment.MiddleLeft;
            //
            // tableLayoutPanel9
            //
            tableLayoutPanel9.Anchor = AnchorStyles.Right;
            tableLayoutPanel9.AutoSize = true;
            tableLayoutPanel9.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel9.ColumnCount = 2;
            tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel9.Controls.Add(buttonDecrease, 1, 0);
            tableLayoutPanel9.Controls.Add(buttonAdd, 0, 0);
            tableLayoutPanel9.Location = new System.Drawing.Point(99, 150);
            tableLayoutPanel9.Name = "tableLayoutPanel9";
            tableLayoutPanel9.RowCount = 1;
            tableLayoutPanel9.RowStyles.Add(new RowStyle());
            tableLayoutPanel9.Size = new System.Drawing.Size(58, 29);
            tableLayoutPanel9.TabIndex = 24;
            //
            // buttonDecrease
            //
            buttonDecrease.Anchor = AnchorStyles.Left;
            buttonDecrease.Location = new System.Drawing.Point(32, 3);
            buttonDecrease.MinimumSize = new System.Drawing.Size(23, 23);
            buttonDecrease.Name = "buttonDecrease";
            buttonDecrease.Size = new System.Drawing.Size(23, 23);
            buttonDecrease.TabIndex = 23;
            buttonDecrease.Text = "-";
            buttonDecrease.UseVisualStyleBackColor = true;
            buttonDecrease.Click += ButtonDecrease_Click;
            //
            // buttonAdd
            //
            buttonAdd.Anchor = AnchorStyles.Left;
            buttonAdd.Location = new System.Drawing.Point(3, 3);
            buttonAdd.MinimumSize = new System.Drawing.Size(23, 23);
            buttonAdd.Name = "buttonAdd";
            buttonAdd.Size = new System.Drawing.Size(23, 23);
            buttonAdd.TabIndex = 22;
            buttonAdd.Text = "+";
            buttonAdd.UseVisualStyleBackColor = true;
            buttonAdd.Click += ButtonAdd_Click;
            //
            // labelPrecastFloorThickness
            //
            labelPrecastFloorThickness.AutoSize = true;
            labelPrecastFloorThickness.BackColor = Color.DarkGray;
            labelPrecastFloorThickness.Location = new System.Drawing.Point(370, 21);
            labelPrecastFloorThickness.Margin = new Padding(0, 4, 0, 0);
            labelPrecastFloorThickness.MinimumSize = new System.Drawing.Size(70, 20);
            labelPrecastFloorThickness.Name = "labelPrecastFloorThickness";
            labelPrecastFloorThickness.Size = new System.Drawing.Size(70, 20);
            labelPrecastFloorThickness.TabIndex = 18;
            labelPrecastFloorThickness.TextAlign = ContentAlignment.MiddleLeft;
            labelPrecastFloorThickness.Click += new EventHandler(this.labelPrecastFloorThickness_Click);
            //
            // labelCastFloorThickness
            //
            labelCastFloorThickness.AutoSize = true;
            labelCastFloorThickness.BackColor = Color.DarkGray;
            labelCastFloorThickness.Location = new System.Drawing.Point(370, 75);
            labelCastFloorThickness.Margin = new Padding(0, 4, 0, 0);
            labelCastFloorThickness.MinimumSize = new System.Drawing.Size(70, 20);
            labelCastFloorThickness.Name = "labelCastFloorThickness";
            labelCastFloorThickness.Size = new System.Drawing.Size(70, 20);
            labelCastFloorThickness.TabIndex = 19;
            labelCastFloorThickness.TextAlign = ContentAlignment.MiddleLeft;
            //
            // checkBoxInserHolesPrecast
            //
            checkBoxInserHolesPrecast.Anchor = AnchorStyles.Left;
            checkBoxInserHolesPrecast.AutoSize = true;
            checkBoxInserHolesPrecast.Location = new System.Drawing.Point(443, 49);
            checkBoxInserHolesPrecast.Name = "checkBoxInserHolesPrecast";
            checkBoxInserHolesPrecast.Size = new System.Drawing.Size(82, 17);
            checkBoxInserHolesPrecast.TabIndex = 20;
            checkBoxInserHolesPrecast.Text = "Inser Holes ";
            checkBoxInserHolesPrecast.UseVisualStyleBackColor = true;
            checkBoxInserHolesPrecast.CheckedChanged += CheckBoxInserHolesPrecast_CheckedChanged;
            //
            // labelCalculatedLayoutLength
            //
            labelCalculatedLayoutLength.Anchor = AnchorStyles.Left;
            labelCalculatedLayoutLength.AutoSize = true;
            labelCalculatedLayoutLength.Location = new System.Drawing.Point(3, 131);
            labelCalculatedLayoutLength.Margin = new Padding(3, 2, 3, 0);
            labelCalculatedLayoutLength.Name = "labelCalculatedLayoutLength";
            labelCalculatedLayoutLength.Size = new System.Drawing.Size(75, 13);
            labelCalculatedLayoutLength.TabIndex = 18;
            labelCalculatedLayoutLength.Text = "Layout Length";
            //
            // labelLayoutLengthText
            //
            labelLayoutLengthText.AutoSize = true;
            labelLayoutLengthText.BackColor = Color.DarkGray;
            labelLayoutLengthText.Location = new System.Drawing.Point(164, 127);
            labelLayoutLengthText.Margin = new Padding(4, 0, 0, 0);
            labelLayoutLengthText.MinimumSize = new System.Drawing.Size(70, 20);
            labelLayoutLengthText.Name = "labelLayoutLengthText";
            labelLayoutLengthText.Size = new System.Drawing.Size(70, 20);
            labelLayoutLengthText.TabIndex = 19;
            labelLayoutLengthText.TextAlign = ContentAlignment.MiddleLeft;
            //
            // comboBoxCastInPlaceFloortType
            //
            comboBoxCastInPlaceFloortType.Dock = DockStyle.Fill;
            comboBoxCastInPlaceFloortType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxCastInPlaceFloortType.FormattingEnabled = true;
            comboBoxCastInPlaceFloortType.Location = new System.Drawing.Point(163, 74);
            comboBoxCastInPlaceFloortType.Name = "comboBoxCastInPlaceFloortType";
            comboBoxCastInPlaceFloortType.Size = new System.Drawing.Size(204, 21);
            comboBoxCastInPlaceFloortType.TabIndex = 14;
            comboBoxCastInPlaceFloortType.SelectedIndexChanged += ComboBoxCastInPlaceFloortType_SelectedIndexChanged;
            //
            // groupBoxLengthWidth
            //
            groupBoxLengthWidth.AutoSize = true;
            groupBoxLengthWidth.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel2.SetColumnSpan(groupBoxLengthWidth, 4);
            groupBoxLengthWidth.Controls.Add(tableLayoutPanel15);
            groupBoxLengthWidth.Dock = DockStyle.Fill;
            groupBoxLengthWidth.Location = new System.Drawing.Point(3, 194);
            groupBoxLengthWidth.Name = "groupBoxLengthWidth";
            groupBoxLengthWidth.Size = new System.Drawing.Size(545, 77);
            groupBoxLengthWidth.TabIndex = 22;
            groupBoxLengthWidth.TabStop = false;
            groupBoxLengthWidth.Text = "Length and Width";
            //
            // tableLayoutPanel15
            //
            tableLayoutPanel15.AutoSize = true;
            tableLayoutPanel15.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel15.ColumnCount = 5;
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 75F));
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel15.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel15.Controls.Add(labelLengthParameter, 4, 1);
            tableLayoutPanel15.Controls.Add(labelWidthParameter, 4, 0);
            tableLayoutPanel15.Controls.Add(textBoxWidth, 1, 0);
            tableLayoutPanel15.Controls.Add(labelPanelWidth, 0, 0);
            tableLayoutPanel15.Controls.Add(labelFloorPanelLenght, 0, 1);
            tableLayoutPanel15.Controls.Add(labelPanelLength, 1, 1);
            tableLayoutPanel15.Controls.Add(labelWidthParameterUnits, 2, 0);
            tableLayoutPanel15.Controls.Add(buttonWidthParameter, 3, 0);
            tableLayoutPanel15.Controls.Add(buttonLenghtParameter, 3, 1);
            tableLayoutPanel15.Controls.Add(labelLengthParameterUnits, 2, 1);
            tableLayoutPanel15.Dock = DockStyle.Fill;
            tableLayoutPanel15.Location = new System.Drawing.Point(3, 16);
            tableLayoutPanel15.Name = "tableLayoutPanel15";
            tableLayoutPanel15.RowCount = 2;
            tableLayoutPanel15.RowStyles.Add(new RowStyle());
            tableLayoutPanel15.RowStyles.Add(new RowStyle());
            tableLayoutPanel15.Size = new System.Drawing.Size(539, 58);
            tableLayoutPanel15.TabIndex = 1;
            //
            // labelLengthParameter
            //
            labelLengthParameter.Anchor = AnchorStyles.Left;
            labelLengthParameter.AutoSize = true;
            labelLengthParameter.Location = new System.Drawing.Point(365, 37);
            labelLengthParameter.Margin = new Padding(3);
            labelLengthParameter.Name = "labelLengthParameter";
            labelLengthParameter.Size = new System.Drawing.Size(0, 13);
            labelLengthParameter.TabIndex = 52;
            //
            // labelWidthParameter
            //
            labelWidthParameter.Anchor = AnchorStyles.Left;
            labelWidthParameter.AutoSize = true;
            labelWidthParameter.Location = new System.Drawing.Point(365, 9);
            labelWidthParameter.Margin = new Padding(3, 3, 3, 0);
            labelWidthParameter.Name = "labelWidthParameter";
            labelWidthParameter.Size = new System.Drawing.Size(0, 13);
            labelWidthParameter.TabIndex = 51;
            //
            // textBoxWidth
            //
            textBoxWidth.Anchor = AnchorStyles.Left;
            textBoxWidth.Location = new System.Drawing.Point(163, 4);
            textBoxWidth.Name = "textBoxWidth";
            textBoxWidth.Size = new System.Drawing.Size(69, 20);
            textBoxWidth.TabIndex = 13;
            textBoxWidth.TextChanged += TextBoxWidth_TextChanged;
            //
            // labelPanelWidth
            //
            labelPanelWidth.Anchor = AnchorStyles.Left;
            labelPanelWidth.AutoSize = true;
            labelPanelWidth.Location = new System.Drawing.Point(3, 9);
            labelPanelWidth.Margin = new Padding(3, 3, 3, 0);
            labelPanelWidth.Name = "labelPanelWidth";
            labelPanelWidth.Size = new System.Drawing.Size(87, 13);
            labelPanelWidth.TabIndex = 12;
            labelPanelWidth.Text = "Floor panel width";
            //
            // labelFloorPanelLenght
            //
            labelFloorPanelLenght.Anchor = AnchorStyles.Left;
            labelFloorPanelLenght.AutoSize = true;
            labelFloorPanelLenght.BackColor = SystemColors.Control;
            labelFloorPanelLenght.Location = new System.Drawing.Point(3, 38);
            labelFloorPanelLenght.Margin = new Padding(3, 2, 3, 0);
            labelFloorPanelLenght.Name = "labelFloorPanelLenght";
            labelFloorPanelLenght.Size = new System.Drawing.Size(96, 13);
            labelFloorPanelLenght.TabIndex = 21;
            labelFloorPanelLenght.Text = "Floor Panel Length";
            //
            // labelPanelLength
            //
            labelPanelLength.AutoSize = true;
            labelPanelLength.BackColor = Color.DarkGray;
            labelPanelLength.Location = new System.Drawing.Point(164, 32);
            labelPanelLength.Margin = new Padding(4, 3, 0, 0);
            labelPanelLength.MinimumSize = new System.Drawing.Size(70, 20);
            labelPanelLength.Name = "labelPanelLength";
            labelPanelLength.Size = new System.Drawing.Size(70, 20);
            labelPanelLength.TabIndex = 45;
            labelPanelLength.Text = "0";
            labelPanelLength.TextAlign = ContentAlignment.MiddleLeft;
            //
            // labelWidthParameterUnits
            //
            labelWidthParameterUnits.Anchor = AnchorStyles.Left;
            labelWidthParameterUnits.AutoSize = true;
            labelWidthParameterUnits.Location = new System.Drawing.Point(238, 9);
            labelWidthParameterUnits.Margin = new Padding(3, 3, 3, 0);
            labelWidthParameterUnits.Name = "labelWidthParameterUnits";
            labelWidthParameterUnits.Size = new System.Drawing.Size(0, 13);
            labelWidthParameterUnits.TabIndex = 46;
            //
            // buttonWidthParameter
            //
            buttonWidthParameter.Anchor = AnchorStyles.Left;
            buttonWidthParameter.AutoSize = true;
            buttonWidthParameter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonWidthParameter.Location = new System.Drawing.Point(244, 3);
            buttonWidthParameter.MinimumSize = new System.Drawing.Size(115, 23);
            buttonWidthParameter.Name = "buttonWidthParameter";
            buttonWidthParameter.Size = new System.Drawing.Size(115, 23);
            buttonWidthParameter.TabIndex = 48;
            buttonWidthParameter.Text = "Width Parameter";
            buttonWidthParameter.UseVisualStyleBackColor = true;
            buttonWidthParameter.Click += buttonWidthParameterSelection_Click;
            //
            // buttonLenghtParameter
            //
            buttonLenghtParameter.Anchor = AnchorStyles.Left;
            buttonLenghtParameter.AutoSize = true;
            buttonLenghtParameter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonLenghtParameter.Location = new System.Drawing.Point(244, 32);
            buttonLenghtParameter.MinimumSize = new System.Drawing.Size(115, 23);
            buttonLenghtParameter.Name = "buttonLenghtParameter";
            buttonLenghtParameter.Size = new System.Drawing.Size(115, 23);
            buttonLenghtParameter.TabIndex = 49;
            buttonLenghtParameter.Text = "Length Parameter";
            buttonLenghtParameter.UseVisualStyleBackColor = true;
            buttonLenghtParameter.Click += buttonLenghtParameter_Click;
            //
            // labelLengthParameterUnits
            //
            labelLengthParameterUnits.Anchor = AnchorStyles.Left;
            labelLengthParameterUnits.AutoSize = true;
            labelLengthParameterUnits.Location = new System.Drawing.Point(238, 37);
            labelLengthParameterUnits.Margin = new Padding(3);
            labelLengthParameterUnits.Name = "labelLengthParameterUnits";
            labelLengthParameterUnits.Size = new System.Drawing.Size(0, 13);
            labelLengthParameterUnits.TabIndex = 50;
            //
            // groupBoxSupports
            //
            groupBoxSupports.AutoSize = true;
            groupBoxSupports.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel2.SetColumnSpan(groupBoxSupports, 4);
            groupBoxSupports.Controls.Add(tableLayoutPanel14);
            groupBoxSupports.Dock = DockStyle.Fill;
            groupBoxSupports.Location = new System.Drawing.Point(3, 36);
            groupBoxSupports.Name = "groupBoxSupports";
            groupBoxSupports.Size = new System.Drawing.Size(545, 152);
            groupBoxSupports.TabIndex = 22;
            groupBoxSupports.TabStop = false;
            groupBoxSupports.Text = "Supports";
            //
            // tableLayoutPanel14
            //
            tableLayoutPanel14.AutoSize = true;
            tableLayoutPanel14.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel14.ColumnCount = 4;
            tableLayoutPanel14.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            tableLayoutPanel14.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 210F));
            tableLayoutPanel14.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel14.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel14.Controls.Add(labelSmartFloorsSelect, 0, 0);
            tableLayoutPanel14.Controls.Add(labelWallType, 1, 0);
            tableLayoutPanel14.Controls.Add(labelInposition, 2, 0);
            tableLayoutPanel14.Controls.Add(buttonEndPoint, 0, 4);
            tableLayoutPanel14.Controls.Add(labelEndFieldWallName, 1, 4);
            tableLayoutPanel14.Controls.Add(buttonBaseSupport, 0, 1);
            tableLayoutPanel14.Controls.Add(labelBaseDirectionWallName, 1, 3);
            tableLayoutPanel14.Controls.Add(buttonEndSupport, 0, 2);
            tableLayoutPanel14.Controls.Add(labelEndSupportWallName, 1, 2);
            tableLayoutPanel14.Controls.Add(buttonBaseDirection, 0, 3);
            tableLayoutPanel14.Controls.Add(labelBaseSupportWallName, 1, 1);
            tableLayoutPanel14.Controls.Add(textBoxInpositionBase, 2, 1);
            tableLayoutPanel14.Controls.Add(buttonLoadSettings, 3, 2);
            tableLayoutPanel14.Controls.Add(buttonSaveSettings, 3, 1);
            tableLayoutPanel14.Controls.Add(textBoxInpositionField, 2, 4);
            tableLayoutPanel14.Controls.Add(textBoxInpositionEnd, 2, 2);
            tableLayoutPanel14.Controls.Add(textBoxInpositionDirection, 2, 3);
            tableLayoutPanel14.Dock = DockStyle.Fill;
            tableLayoutPanel14.Location = new System.Drawing.Point(3, 16);
            tableLayoutPanel14.Margin = new Padding(3, 3, 3, 5);
            tableLayoutPanel14.Name = "tableLayoutPanel14";
            tableLayoutPanel14.RowCount = 5;
            tableLayoutPanel14.RowStyles.Add(new RowStyle());
            tableLayoutPanel14.RowStyles.Add(new RowStyle());
            tableLayoutPanel14.RowStyles.Add(new RowStyle());
            tableLayoutPanel14.RowStyles.Add(new RowStyle());
            tableLayoutPanel14.RowStyles.Add(new RowStyle());
            tableLayoutPanel14.Size = new System.Drawing.Size(539, 133);
            tableLayoutPanel14.TabIndex = 0;
            //
            // labelSmartFloorsSelect
            //
            labelSmartFloorsSelect.Anchor = AnchorStyles.Left;
            labelSmartFloorsSelect.AutoSize = true;
            labelSmartFloorsSelect.Location = new System.Drawing.Point(3, 0);
            labelSmartFloorsSelect.Name = "labelSmartFloorsSelect";
            labelSmartFloorsSelect.Padding = new Padding(0, 4, 0, 0);
            labelSmartFloorsSelect.Size = new System.Drawing.Size(127, 17);
            labelSmartFloorsSelect.TabIndex = 11;
            labelSmartFloorsSelect.Text = "Select supports for Group";
            labelSmartFloorsSelect.Visible = false;
            //
            // labelWallType
            //
            labelWallType.Anchor = AnchorStyles.Left;
            labelWallType.AutoSize = true;
            labelWallType.Location = new System.Drawing.Point(163, 0);
            labelWallType.Name = "labelWallType";
            labelWallType.Padding = new Padding(0, 4, 0, 0);
            labelWallType.Size = new System.Drawing.Size(55, 17);
            labelWallType.TabIndex = 16;
            labelWallType.Text = "Wall Type";
            //
            // labelInposition
            //
            labelInposition.Anchor = AnchorStyles.Left;
            labelInposition.AutoSize = true;
            labelInposition.Location = new System.Drawing.Point(373, 0);
            labelInposition.Name = "labelInposition";
            labelInposition.Padding = new Padding(0, 4, 0, 0);
            labelInposition.Size = new System.Drawing.Size(35, 17);
            labelInposition.TabIndex = 15;
            labelInposition.Text = "Offset";
            //
            // labelEndFieldWallName
            //
            labelEndFieldWallName.AutoSize = true;
            labelEndFieldWallName.BackColor = Color.DarkGray;
            labelEndFieldWallName.Dock = DockStyle.Top;
            labelEndFieldWallName.Location = new System.Drawing.Point(164, 108);
            labelEndFieldWallName.Margin = new Padding(4, 4, 4, 0);
            labelEndFieldWallName.MinimumSize = new System.Drawing.Size(130, 20);
            labelEndFieldWallName.Name = "labelEndFieldWallName";
            labelEndFieldWallName.Size = new System.Drawing.Size(202, 20);
            labelEndFieldWallName.TabIndex = 9;
            labelEndFieldWallName.TextAlign = ContentAlignment.MiddleLeft;
            //
            // labelBaseDirectionWallName
            //
            labelBaseDirectionWallName.AutoSize = true;
            labelBaseDirectionWallName.BackColor = Color.DarkGray;
            labelBaseDirectionWallName.Dock = DockStyle.Top;
            labelBaseDirectionWallName.Location = new System.Drawing.Point(164, 79);
            labelBaseDirectionWallName.Margin = new Padding(4, 4, 4, 0);
            labelBaseDirectionWallName.MinimumSize = new System.Drawing.Size(130, 20);
            labelBaseDirectionWallName.Name = "labelBaseDirectionWallName";
            labelBaseDirectionWallName.Size = new System.Drawing.Size(202, 20);
            labelBaseDirectionWallName.TabIndex = 8;
            labelBaseDirectionWallName.TextAlign = ContentAlignment.MiddleLeft;
            //
            // labelEndSupportWallName
            //
            labelEndSupportWallName.AutoSize = true;
            labelEndSupportWallName.BackColor = Color.DarkGray;
            labelEndSupportWallName.Dock = DockStyle.Top;
            labelEndSupportWallName.Location = new System.Drawing.Point(164, 50);
            labelEndSupportWallName.Margin = new Padding(4, 4, 4, 0);
            labelEndSupportWallName.MinimumSize = new System.Drawing.Size(130, 20);
            labelEndSupportWallName.Name = "labelEndSupportWallName";
            labelEndSupportWallName.Size = new System.Drawing.Size(202, 20);
            labelEndSupportWallName.TabIndex = 7;
            labelEndSupportWallName.TextAlign = ContentAlignment.MiddleLeft;
            //
            // labelBaseSupportWallName
            //
            labelBaseSupportWallName.AutoSize = true;
            labelBaseSupportWallName.BackColor = Color.DarkGray;
            labelBaseSupportWallName.Dock = DockStyle.Top;
            labelBaseSupportWallName.Location = new System.Drawing.Point(164, 21);
            labelBaseSupportWallName.Margin = new Padding(4, 4, 4, 0);
            labelBaseSupportWallName.MinimumSize = new System.Drawing.Size(130, 20);
            labelBaseSupportWallName.Name = "labelBaseSupportWallName";
            labelBaseSupportWallName.Size = new System.Drawing.Size(202, 20);
            labelBaseSupportWallName.TabIndex = 6;
            labelBaseSupportWallName.TextAlign = ContentAlignment.MiddleLeft;
            //
            // textBoxInpositionBase
            //
            textBoxInpositionBase.Anchor = AnchorStyles.Left;
            textBoxInpositionBase.Location = new System.Drawing.Point(373, 21);
            textBoxInpositionBase.Name = "textBoxInpositionBase";
            textBoxInpositionBase.Size = new System.Drawing.Size(64, 20);
            textBoxInpositionBase.TabIndex = 10;
            textBoxInpositionBase.TextChanged += TextBoxInpositionBase_TextChanged;
            //
            // buttonLoadSettings
            //
            buttonLoadSettings.AutoSize = true;
            buttonLoadSettings.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonLoadSettings.Dock = DockStyle.Fill;
            buttonLoadSettings.Location = new System.Drawing.Point(443, 49);
            buttonLoadSettings.MinimumSize = new System.Drawing.Size(80, 0);
            buttonLoadSettings.Name = "buttonLoadSettings";
            buttonLoadSettings.Size = new System.Drawing.Size(93, 23);
            buttonLoadSettings.TabIndex = 34;
            buttonLoadSettings.Text = "Load Default";
            buttonLoadSettings.UseVisualStyleBackColor = true;
            buttonLoadSettings.Click += buttonLoadSettings_Click;
            //
            // buttonSaveSettings
            //
            buttonSaveSettings.AutoSize = true;
            buttonSaveSettings.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonSaveSettings.Dock = DockStyle.Fill;
            buttonSaveSettings.Location = new System.Drawing.Point(443, 20);
            buttonSaveSettings.MinimumSize = new System.Drawing.Size(80, 0);
            buttonSaveSettings.Name = "buttonSaveSettings";
            buttonSaveSettings.Size = new System.Drawing.Size(93, 23);
            buttonSaveSettings.TabIndex = 33;
            buttonSaveSettings.Text = "Save as Default";
            buttonSaveSettings.UseVisualStyleBackColor = true;
            buttonSaveSettings.Click += buttonSaveSettings_Click;
            //
            // textBoxInpositionField
            //
            textBoxInpositionField.Anchor = AnchorStyles.Left;
            textBoxInpositionField.Location = new System.Drawing.Point(373, 108);
            textBoxInpositionField.Name = "textBoxInpositionField";
            textBoxInpositionField.Size = new System.Drawing.Size(64, 20);
            textBoxInpositionField.TabIndex = 13;
            textBoxInpositionField.TextChanged += TextBoxInpositionField_TextChanged;
            //
            // textBoxInpositionEnd
            //
            textBoxInpositionEnd.Anchor = AnchorStyles.Left;
            textBoxInpositionEnd.Location = new System.Drawing.Point(373, 50);
            textBoxInpositionEnd.Name = "textBoxInpositionEnd";
            textBoxInpositionEnd.Size = new System.Drawing.Size(64, 20);
            textBoxInpositionEnd.TabIndex = 11;
            textBoxInpositionEnd.TextChanged += TextBoxInpositionEnd_TextChanged;
            //
            // textBoxInpositionDirection
            //
            textBoxInpositionDirection.Anchor = AnchorStyles.Left;
            textBoxInpositionDirection.Location = new System.Drawing.Point(373, 79);
            textBoxInpositionDirection.Name = "textBoxInpositionDirection";
            textBoxInpositionDirection.Size = new System.Drawing.Size(64, 20);
            textBoxInpositionDirection.TabIndex = 12;
            textBoxInpositionDirection.TextChanged += TextBoxInpositionDirection_TextChanged;
            //
            // tableLayoutGroupName
            //
            tableLayoutGroupName.AutoSize = true;
            tableLayoutGroupName.ColumnCount = 2;
            tableLayoutGroupName.ColumnStyles.Add(new ColumnStyle());
            tableLayoutGroupName.ColumnStyles.Add(new ColumnStyle());
            tableLayoutGroupName.Controls.Add(textBoxSmartFloorGroupId, 1, 0);
            tableLayoutGroupName.Controls.Add(comboBoxExistingGroups, 0, 0);
            tableLayoutGroupName.Dock = DockStyle.Fill;
            tableLayoutGroupName.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;
            tableLayoutGroupName.Location = new System.Drawing.Point(76, 3);
            tableLayoutGroupName.Name = "tableLayoutGroupName";
            tableLayoutGroupName.RightToLeft = RightToLeft.No;
            tableLayoutGroupName.RowCount = 1;
            tableLayoutGroupName.RowStyles.Add(new RowStyle());
            tableLayoutGroupName.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutGroupName.Size = new System.Drawing.Size(234, 27);
            tableLayoutGroupName.TabIndex = 19;
            //
            // textBoxSmartFloorGroupId
            //
            textBoxSmartFloorGroupId.Dock = DockStyle.Fill;
            textBoxSmartFloorGroupId.Location = new System.Drawing.Point(120, 3);
            textBoxSmartFloorGroupId.Name = "textBoxSmartFloorGroupId";
            textBoxSmartFloorGroupId.Size = new System.Drawing.Size(111, 20);
            textBoxSmartFloorGroupId.TabIndex = 18;
            textBoxSmartFloorGroupId.TextChanged += TextBoxSmartFloorGroupId_TextChanged;
            //
            // comboBoxExistingGroups
            //
            comboBoxExistingGroups.Dock = DockStyle.Fill;
            comboBoxExistingGroups.FormattingEnabled = true;
            comboBoxExistingGroups.Location = new System.Drawing.Point(3, 3);
            comboBoxExistingGroups.Name = "comboBoxExistingGroups";
            comboBoxExistingGroups.Size = new System.Drawing.Size(111, 21);
            comboBoxExistingGroups.TabIndex = 35;
            //
            // labelSmartFloorGroupId
            //
            labelSmartFloorGroupId.Anchor = AnchorStyles.Left;
            labelSmartFloorGroupId.AutoSize = true;
            labelSmartFloorGroupId.Location = new System.Drawing.Point(3, 10);
            labelSmartFloorGroupId.Name = "labelSmartFloorGroupId";
            labelSmartFloorGroupId.Size = new System.Drawing.Size(67, 13);
            labelSmartFloorGroupId.TabIndex = 18;
            labelSmartFloorGroupId.Text = "Group Name";
            //
            // tableLayoutPanel13
            //
            tableLayoutPanel13.Anchor = AnchorStyles.Right;
            tableLayoutPanel13.AutoSize = true;
            tableLayoutPanel13.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel13.ColumnCount = 5;
            tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel13.Controls.Add(buttonDeleteGroup, 1, 0);
            tableLayoutPanel13.Controls.Add(buttonAdjustView, 0, 0);
            tableLayoutPanel13.Controls.Add(buttonCreate, 2, 0);
            tableLayoutPanel13.Controls.Add(buttonOk, 3, 0);
            tableLayoutPanel13.Controls.Add(buttonCancel, 4, 0);
            tableLayoutPanel13.Location = new System.Drawing.Point(124, 596);
            tableLayoutPanel13.Name = "tableLayoutPanel13";
            tableLayoutPanel13.RowCount = 1;
            tableLayoutPanel13.RowStyles.Add(new RowStyle());
            tableLayoutPanel13.Size = new System.Drawing.Size(430, 29);
            tableLayoutPanel13.TabIndex = 19;
            //
            // buttonDeleteGroup
            //
            buttonDeleteGroup.Anchor = AnchorStyles.None;
            buttonDeleteGroup.AutoSize = true;
            buttonDeleteGroup.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonDeleteGroup.Location = new System.Drawing.Point(89, 3);
            buttonDeleteGroup.MinimumSize = new System.Drawing.Size(80, 0);
            buttonDeleteGroup.Name = "buttonDeleteGroup";
            buttonDeleteGroup.Size = new System.Drawing.Size(80, 23);
            buttonDeleteGroup.TabIndex = 2;
            buttonDeleteGroup.Text = "Delete Group";
            buttonDeleteGroup.UseVisualStyleBackColor = true;
            buttonDeleteGroup.Click += buttonDeleteGroup_Click;
            //
            // buttonAdjustView
            //
            buttonAdjustView.Anchor = AnchorStyles.None;
            buttonAdjustView.AutoSize = true;
            buttonAdjustView.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonAdjustView.Location = new System.Drawing.Point(3, 3);
            buttonAdjustView.MinimumSize = new System.Drawing.Size(80, 0);
            buttonAdjustView.Name = "buttonAdjustView";
            buttonAdjustView.Size = new System.Drawing.Size(80, 23);
            buttonAdjustView.TabIndex = 3;
            buttonAdjustView.Text = "Adjust View";
            buttonAdjustView.UseVisualStyleBackColor = true;
            buttonAdjustView.Visible = false;
            buttonAdjustView.Click += buttonAdjustView_Click;
            //
            // buttonCreate
            //
            buttonCreate.Anchor = AnchorStyles.None;
            buttonCreate.AutoSize = true;
            buttonCreate.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonCreate.Location = new System.Drawing.Point(175, 3);
            buttonCreate.MinimumSize = new System.Drawing.Size(80, 23);
            buttonCreate.Name = "buttonCreate";
            buttonCreate.Size = new System.Drawing.Size(80, 23);
            buttonCreate.TabIndex = 0;
            buttonCreate.Text = "InsertUpdate";
            buttonCreate.UseVisualStyleBackColor = true;
            buttonCreate.Click += ButtonCreate_Click;
            //
            // buttonOk
            //
            buttonOk.Anchor = AnchorStyles.None;
            buttonOk.AutoSize = true;
            buttonOk.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonOk.Location = new System.Drawing.Point(261, 3);
            buttonOk.MinimumSize = new System.Drawing.Size(80, 23);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new System.Drawing.Size(80, 23);
            buttonOk.TabIndex = 1;
            buttonOk.Text = "Ok";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += buttonOk_Click;
            //
            // buttonCancel
            //
            buttonCancel.AutoSize = true;
            buttonCancel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonCancel.Location = new System.Drawing.Point(347, 3);
            buttonCancel.MinimumSize = new System.Drawing.Size(80, 23);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(80, 23);
            buttonCancel.TabIndex = 4;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            //
            // tableLayoutPanel3
            //
            tableLayoutPanel3.AutoSize = true;
            tableLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel3.ColumnCount = 2;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.Location = new System.Drawing.Point(12, 262);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 1;
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
            tableLayoutPanel3.Size = new System.Drawing.Size(0, 0);
            tableLayoutPanel3.TabIndex = 14;
            //
            // tableLayoutPanel4
            //
            tableLayoutPanel4.AutoSize = true;
            tableLayoutPanel4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel4.Controls.Add(textBox5, 1, 0);
            tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 1;
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel4.Size = new System.Drawing.Size(200, 100);
            tableLayoutPanel4.TabIndex = 0;
            //
            // textBox5
            //
            textBox5.Anchor = AnchorStyles.None;
            textBox5.Location = new System.Drawing.Point(65, 40);
            textBox5.Name = "textBox5";
            textBox5.Size = new System.Drawing.Size(70, 20);
            textBox5.TabIndex = 13;
            //
            // label1
            //
            label1.Anchor = AnchorStyles.None;
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 6);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(87, 13);
            label1.TabIndex = 12;
            label1.Text = "Floor panel width";
            //
            // tableLayoutPanel5
            //
            tableLayoutPanel5.AutoSize = true;
            tableLayoutPanel5.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel5.ColumnCount = 2;
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel5.Location = new System.Drawing.Point(12, 294);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            tableLayoutPanel5.RowCount = 2;
            tableLayoutPanel5.RowStyles.Add(new RowStyle());
            tableLayoutPanel5.RowStyles.Add(new RowStyle());
            tableLayoutPanel5.Size = new System.Drawing.Size(0, 0);
            tableLayoutPanel5.TabIndex = 16;
            //
            // tableLayoutPanel6
            //
            tableLayoutPanel6.AutoSize = true;
            tableLayoutPanel6.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel6.ColumnCount = 2;
            tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel6.Controls.Add(textBox6, 1, 0);
            tableLayoutPanel6.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel6.Name = "tableLayoutPanel6";
            tableLayoutPanel6.RowCount = 1;
            tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel6.Size = new System.Drawing.Size(200, 100);
            tableLayoutPanel6.TabIndex = 0;
            //
            // textBox6
            //
            textBox6.Anchor = AnchorStyles.None;
            textBox6.Location = new System.Drawing.Point(65, 40);
            textBox6.Name = "textBox6";
            textBox6.Size = new System.Drawing.Size(70, 20);
            textBox6.TabIndex = 13;
            //
            // label2
            //
            label2.Anchor = AnchorStyles.None;
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(3, 6);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(87, 13);
            label2.TabIndex = 12;
            label2.Text = "Floor panel width";
            //
            // tableLayoutPanel7
            //
            tableLayoutPanel7.AutoSize = true;
            tableLayoutPanel7.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel7.ColumnCount = 2;
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel7.Location = new System.Drawing.Point(12, 392);
            tableLayoutPanel7.Name = "tableLayoutPanel7";
            tableLayoutPanel7.RowCount = 1;
            tableLayoutPanel7.RowStyles.Add(new RowStyle());
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
            tableLayoutPanel7.Size = new System.Drawing.Size(0, 0);
            tableLayoutPanel7.TabIndex = 17;
            //
            // tableLayoutPanel11
            //
            tableLayoutPanel11.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            tableLayoutPanel11.AutoSize = true;
            tableLayoutPanel11.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel11.ColumnCount = 3;
            tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel11.Location = new System.Drawing.Point(567, 665);
            tableLayoutPanel11.Name = "tableLayoutPanel11";
            tableLayoutPanel11.RowCount = 1;
            tableLayoutPanel11.RowStyles.Add(new RowStyle());
            tableLayoutPanel11.Size = new System.Drawing.Size(0, 0);
            tableLayoutPanel11.TabIndex = 18;
            //
            // tableLayoutPanel12
            //
            tableLayoutPanel12.AutoSize = true;
            tableLayoutPanel12.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel12.ColumnCount = 1;
            tableLayoutPanel12.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel12.Controls.Add(tableLayoutPanel13, 0, 1);
            tableLayoutPanel12.Controls.Add(tableLayoutPanel2, 0, 0);
            tableLayoutPanel12.Location = new System.Drawing.Point(12, 1);
            tableLayoutPanel12.Name = "tableLayoutPanel12";
            tableLayoutPanel12.RowCount = 3;
            tableLayoutPanel12.RowStyles.Add(new RowStyle());
            tableLayoutPanel12.RowStyles.Add(new RowStyle());
            tableLayoutPanel12.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel12.Size = new System.Drawing.Size(557, 648);
            tableLayoutPanel12.TabIndex = 20;
            //
            // statusStripInformation
            //
            statusStripInformation.Items.AddRange(new ToolStripItem[] {
            toolStripDropDownButton1,
            toolStripStatusLabelMessage,
            toolStripStatusLabelInformation});
            statusStripInformation.Location = new System.Drawing.Point(0, 655);
            statusStripInformation.Name = "statusStripInformation";
            statusStripInformation.Size = new System.Drawing.Size(581, 22);
            statusStripInformation.SizingGrip = false;
            statusStripInformation.TabIndex = 21;
            statusStripInformation.Text = "statusStrip1";
            //
            // toolStripDropDownButton1
            //
            toolStripDropDownButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripDropDownButton1.Image = global::AlvoNo.Revit.SmartFloors.Properties.Resources.information;
            toolStripDropDownButton1.ImageTransparentColor = Color.Magenta;
            toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            toolStripDropDownButton1.Size = new System.Drawing.Size(29, 20);
            toolStripDropDownButton1.Text = "toolStripDropDownButton1";
            //
            // toolStripStatusLabelMessage
            //
            toolStripStatusLabelMessage.Name = "toolStripStatusLabelMessage";
            toolStripStatusLabelMessage.Size = new System.Drawing.Size(59, 17);
            toolStripStatusLabelMessage.Text = "Message: ";
            //
            // toolStripStatusLabelInformation
            //
            toolStripStatusLabelInformation.Name = "toolStripStatusLabelInformation";
            toolStripStatusLabelInformation.Size = new System.Drawing.Size(0, 17);
            //
            // InsertSmartFloorsForm
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new System.Drawing.Size(581, 677);
            Controls.Add(statusStripInformation);
            Controls.Add(tableLayoutPanel12);
            Controls.Add(tableLayoutPanel11);
            Controls.Add(tableLayoutPanel7);
            Controls.Add(tableLayoutPanel5);
            Controls.Add(tableLayoutPanel3);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Location = new System.Drawing.Point(100, 100);
            MinimumSize = new System.Drawing.Size(128, 128);
            Name = "InsertSmartFloorsForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Insert Floors";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormInsertSmartFloors_FormClosing);
            this.Load += new System.EventHandler(this.FormInsertSmartFloors_Load);
            this.ResizeBegin += new System.EventHandler(this.InsertSmartFloorsForm_ResizeBegin);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OpenHelp);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            groupBoxSettings.ResumeLayout(false);
            groupBoxSettings.PerformLayout();
            tableLayoutPanel16.ResumeLayout(false);
            tableLayoutPanel16.PerformLayout();
            tableLayoutPanel8.ResumeLayout(false);
            tableLayoutPanel8.PerformLayout();
            tableLayoutPanel10.ResumeLayout(false);
            tableLayoutPanel10.PerformLayout();
            tableLayoutPanel9.ResumeLayout(false);
            groupBoxLengthWidth.ResumeLayout(false);
            groupBoxLengthWidth.PerformLayout();
            tableLayoutPanel15.ResumeLayout(false);
            tableLayoutPanel15.PerformLayout();
            groupBoxSupports.ResumeLayout(false);
            groupBoxSupports.PerformLayout();
            tableLayoutPanel14.ResumeLayout(false);
            tableLayoutPanel14.PerformLayout();
            tableLayoutGroupName.ResumeLayout(false);
            tableLayoutGroupName.PerformLayout();
            tableLayoutPanel13.ResumeLayout(false);
            tableLayoutPanel13.PerformLayout();
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            tableLayoutPanel6.ResumeLayout(false);
            tableLayoutPanel6.PerformLayout();
            tableLayoutPanel12.ResumeLayout(false);
            tableLayoutPanel12.PerformLayout();
            statusStripInformation.ResumeLayout(false);
            statusStripInformation.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
