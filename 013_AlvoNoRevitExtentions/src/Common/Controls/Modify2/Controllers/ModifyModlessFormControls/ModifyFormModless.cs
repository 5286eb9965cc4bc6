using System.Windows.Forms;

namespace AlvoNo.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls;

/// <summary>
/// The modeless element browser window: the browser of the chosen elements, open beside the
/// model while the user works.
/// </summary>
public class ModifyFormModless : Form
{
    public ElementBrowserModify2 elementBrowser = new ElementBrowserModify2() { Name = "elementBrowser", Dock = DockStyle.Fill };

    public ModifyFormModless(string title)
    {
        Name = "MODIFY2_TEST";
        Text = title;
        Size = new System.Drawing.Size(900, 550);
        StartPosition = FormStartPosition.CenterScreen;
        Controls.Add(elementBrowser);
    }
}
