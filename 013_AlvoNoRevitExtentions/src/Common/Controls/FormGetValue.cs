using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace AlvoNo.Revit.Extentions.Common.Controls;

/// <summary>
/// A dialog asking the user for one value of the given type.
/// </summary>
public class FormGetValue : Form
{
    private readonly Type _valueType;
    private readonly TextBox textBoxValue = new TextBox() { Name = "textBoxValue" };

    public FormGetValue(string caption, Type valueType, string label)
    {
        _valueType = valueType;
        Text = caption;
        StartPosition = FormStartPosition.CenterScreen;
        ClientSize = new Size(320, 90);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        Label labelValue = new Label() { Name = "labelValue", Text = label, Location = new Point(10, 10), Size = new Size(300, 18) };
        textBoxValue.Location = new Point(10, 30);
        textBoxValue.Size = new Size(300, 20);
        Button buttonOk = new Button() { Name = "buttonOk", Text = "OK", Location = new Point(154, 58) };
        Button buttonCancel = new Button() { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 58) };
        buttonOk.Click += buttonOk_Click;
        Controls.AddRange(new Control[] { labelValue, textBoxValue, buttonOk, buttonCancel });
        AcceptButton = buttonOk;
        CancelButton = buttonCancel;
    }

    /// <summary>
    /// The value typed, converted to the asked type (null until OK).
    /// </summary>
    public dynamic ReturnValue { get; private set; }

    private void buttonOk_Click(object sender, EventArgs e)
    {
        try
        {
            ReturnValue = Convert.ChangeType(textBoxValue.Text, _valueType, CultureInfo.InvariantCulture);
        }
        catch (FormatException)
        {
            return;
        }
        DialogResult = DialogResult.OK;
        Close();
    }
}
