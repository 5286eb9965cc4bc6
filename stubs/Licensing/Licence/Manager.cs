// Stand-in for the licence service's Ac.Products.Licence.Manager: the About box of a component,
// showing the package and component metadata and the licence state, which with the stand-in is
// always unlicensed.
using System.Windows.Forms;
using Ac.Products.Application;

namespace Ac.Products.Licence
{
    public static class Manager
    {
        /// <summary>The About box last shown (null before any); it stays open until the user closes it.</summary>
        public static Form LastShown { get; private set; }

        public static void ShowAboutInfo(InstalledPackage installedPackage, Package package, string componentId, string labelAboutText, bool showLicButton = false)
        {
            var component = CurrentPackage.GetComponent(componentId);
            var form = new Form { Text = package.DisplayName, Width = 420, Height = 260, StartPosition = FormStartPosition.CenterScreen };
            var text = new Label
            {
                Name = "labelAboutText",
                Dock = DockStyle.Fill,
                Text = labelAboutText + "\n\n" + package.DisplayName + " " + package.Definition.VersionMajor + "." + package.VersionMinor + "." + package.VersionBuild
                       + "\n" + component.DisplayName + " (" + componentId + ")"
                       + "\nLanguage: " + installedPackage.Language
                       + "\nLicence: " + (AlvoNo.Licensing.LicenceService.Request(componentId) ? "licensed" : "unlicensed"),
            };
            form.Controls.Add(text);
            var ok = new Button { Name = "buttonOk", Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            form.Controls.Add(ok);
            form.AcceptButton = ok;
            if (showLicButton)
            {
                var licence = new Button { Name = "buttonLicence", Text = "Licence...", Dock = DockStyle.Bottom };
                licence.Click += (s, e) => MessageBox.Show("The licence service refused the request.", package.DisplayName);
                form.Controls.Add(licence);
            }
            LastShown = form;
            form.ShowDialog();
        }
    }
}
