using System.Drawing;
using System.Windows.Forms;
using AlvoNo.Common.DTO;

namespace AlvoNo.CommonControls.UI;

/// <summary>
/// Edits the library paths: the personal path, the company path and which one is used. OK
/// writes the fields into the settings.
/// </summary>
public class ConfigurePathsForm : Form
{
    private readonly TextBox textBoxPersonalPath;
    private readonly CheckBox checkBoxUseCompanyPath;
    private readonly TextBox textBoxCompanyPath;
    private readonly Button buttonOk;
    private readonly Button buttonCancel;

    public ConfigurePathsForm(ConfigPaths settings)
    {
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterScreen;
        ClientSize = new Size(420, 170);
        MaximizeBox = false;
        MinimizeBox = false;

        Controls.Add(new Label { Text = "Personal library folder", Location = new Point(10, 10), AutoSize = true });
        textBoxPersonalPath = new TextBox { Name = "textBoxPersonalPath", Text = settings.PersonalPath, Location = new Point(10, 30), Width = 400 };
        checkBoxUseCompanyPath = new CheckBox { Name = "checkBoxUseCompanyPath", Text = "Use the company library folder", Checked = settings.UseCompanyPath, Location = new Point(10, 60), AutoSize = true };
        textBoxCompanyPath = new TextBox { Name = "textBoxCompanyPath", Text = settings.CompanyPath, Location = new Point(10, 85), Width = 400 };
        buttonOk = new Button { Name = "buttonOk", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(250, 130) };
        buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(335, 130) };
        Controls.AddRange(new Control[] { textBoxPersonalPath, checkBoxUseCompanyPath, textBoxCompanyPath, buttonOk, buttonCancel });
        AcceptButton = buttonOk;
        CancelButton = buttonCancel;

        buttonOk.Click += (s, e) =>
        {
            settings.PersonalPath = textBoxPersonalPath.Text;
            settings.CompanyPath = textBoxCompanyPath.Text;
            settings.UseCompanyPath = checkBoxUseCompanyPath.Checked;
        };
    }
}
