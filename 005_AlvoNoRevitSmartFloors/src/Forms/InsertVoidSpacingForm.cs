using Ac.Mui;
using AlvoNo.ElementUtils;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Revit.SmartFloors.Functions;
using AlvoNo.Utilities.Extensions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ComboBox = System.Windows.Forms.ComboBox;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AlvoNo.Revit.SmartFloors.Forms
{
    /// <summary>
    /// Lets the user pick a void-spacing family (from the configured folder or already loaded) and
    /// inserts one void spacing into each selected smart floor panel: at the panel's far joint,
    /// where it meets the base support, along the layout direction, as long as the panel spans.
    /// OK inserts and closes with OK; Skip closes with Abort; Cancel with Cancel.
    /// </summary>
    public class InsertVoidSpacingForm : System.Windows.Forms.Form
    {
        private readonly UIApplication _uiApp;
        private readonly Document _document;

        public Label labelSelectVoidSpacing;
        public ComboBox comboBoxVoidSpacing;
        public Button buttonOk;
        public Button buttonSkip;
        public Button buttonCancel;

        public List<Floor> SelectedFloors { get; set; } = new List<Floor>();

        public InsertVoidSpacingForm(UIApplication uiApp)
        {
            _uiApp = uiApp;
            _document = uiApp.ActiveUIDocument.Document;
            InitializeComponent();
            Localization.SetControlsText(this);
            this.Text = Localization.GetString("InsertVoidSpacingForm");
            foreach (string name in VoidSpacingNames())
            {
                this.comboBoxVoidSpacing.Items.Add(name);
            }
            if (this.comboBoxVoidSpacing.Items.Count > 0)
            {
                this.comboBoxVoidSpacing.SelectedIndex = 0;
            }
        }

        private void InitializeComponent()
        {
            this.labelSelectVoidSpacing = new Label { Name = "labelSelectVoidSpacing", Left = 12, Top = 15, Width = 130 };
            this.comboBoxVoidSpacing = new ComboBox { Name = "comboBoxVoidSpacing", Left = 150, Top = 12, Width = 230, DropDownStyle = ComboBoxStyle.DropDownList };
            this.buttonOk = new Button { Name = "buttonOk", Left = 120, Top = 50, Width = 80 };
            this.buttonSkip = new Button { Name = "buttonSkip", Left = 210, Top = 50, Width = 80, DialogResult = DialogResult.Abort };
            this.buttonCancel = new Button { Name = "buttonCancel", Left = 300, Top = 50, Width = 80, DialogResult = DialogResult.Cancel };
            this.buttonOk.Click += buttonOk_Click;
            this.Controls.AddRange(new Control[] { this.labelSelectVoidSpacing, this.comboBoxVoidSpacing, this.buttonOk, this.buttonSkip, this.buttonCancel });
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(394, 86);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// The families of the configured void-spacing folder, then the Generic Model types already
        /// loaded in the project.
        /// </summary>
        private List<string> VoidSpacingNames()
        {
            var names = new List<string>(DirectoryVoidSpacingsExtractor.GetFileNames().OrderBy(n => n));
            foreach (Element symbol in new FilteredElementCollector(_document).OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_GenericModel))
            {
                if (!names.Contains(symbol.Name))
                {
                    names.Add(symbol.Name);
                }
            }
            return names;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            string voidName = this.comboBoxVoidSpacing.SelectedItem as string;
            if (string.IsNullOrEmpty(voidName))
            {
                MessageBox.Show(Localization.GetString("messagePleaseSelectOnotherSpacingOrReconfigureVoidSpacingDirectory"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            var insertVoidSpacing = new InsertVoidSpacing(_document);
            if (!insertVoidSpacing.LoadSelectedVoidSpacing(voidName))
            {
                return;
            }
            var smartFloors = GeneralSmartFloorFuctions.GetExistingSmartFloors(_document);
            foreach (Floor floor in SelectedFloors)
            {
                SmartFloor smartFloor = smartFloors.FirstOrDefault(s => s.floorGeneralInformation != null && s.floorGeneralInformation.smartFloorId == floor.Id.IntOrLong());
                XYZ layoutDirection;
                SpacingInformation spacing = SpacingAtFarJoint(floor, smartFloor, out layoutDirection);
                if (spacing != null)
                {
                    insertVoidSpacing.InsertVoidSpace(spacing.spacingPosition, layoutDirection, floor, spacing.length);
                }
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The void's place on a panel: the panel's boundary corner farthest along the base
        /// support (the joint to the next panel) and nearest to that support; its length is the
        /// panel's extent across the support. Null without a stored base support or boundary.
        /// </summary>
        private SpacingInformation SpacingAtFarJoint(Floor floor, SmartFloor smartFloor, out XYZ layoutDirection)
        {
            layoutDirection = null;
            BaseSupport baseSupport = smartFloor?.baseSupport;
            List<Curve> curves = FloorUtils.GetFloorBoundaryCurves(floor);
            if (baseSupport == null || curves.Count == 0)
            {
                return null;
            }
            var supportStart = new XYZ(baseSupport.baseSupportX1, baseSupport.baseSupportY1, 0);
            var supportEnd = new XYZ(baseSupport.baseSupportX2, baseSupport.baseSupportY2, 0);
            if (supportStart.IsAlmostEqualTo(supportEnd))
            {
                return null;
            }
            layoutDirection = (supportEnd - supportStart).Normalize();
            XYZ along = layoutDirection;
            XYZ across = XYZ.BasisZ.CrossProduct(along);
            List<XYZ> points = curves.Select(c => c.GetEndPoint(0)).ToList();
            double far = points.Max(p => (p - supportStart).DotProduct(along));
            XYZ position = points.Where(p => Math.Abs((p - supportStart).DotProduct(along) - far) < 1e-6)
                .OrderBy(p => Math.Abs((p - supportStart).DotProduct(across))).First();
            Line spanLine = Line.CreateBound(position, position + across);
            double length = InsertVoidSpacing.GetLengthNumber(spanLine, points, _uiApp.Application.Create, _uiApp.Application);
            return new SpacingInformation(position, length);
        }
    }
}
