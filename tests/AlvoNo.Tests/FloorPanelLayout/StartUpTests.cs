using System.Linq;
using System.Windows.Forms;
using AlvoNo.FloorPanelLayout.Applications;
using AlvoNo.FloorPanelLayout.Menu;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace AlvoNo.Tests.FloorPanelLayout
{
    public class StartUpTests
    {
        [Fact]
        public void OnStartup_IsRefusedByTheLicenceServiceAndBuildsNoRibbon()
        {
            var application = new UIControlledApplication();

            Assert.Equal(Result.Failed, new StartUp().OnStartup(application));
            Assert.Empty(application.AllPanels);
        }

        [Fact]
        public void CreateMenu_BuildsThePanelWithThePaletteButtonsBeforeTheSlideOut()
        {
            var application = new UIControlledApplication();

            CreateMenu.Create(application);

            var panel = Assert.Single(application.AllPanels);
            Assert.Equal("AlvoNo", panel.TabName);
            Assert.Equal("Floor Panel Layout", panel.Title);
            var items = panel.GetItems();
            Assert.Equal(new[] { "Edge  Supports & Delete", "Open modeless windows menu" }, items.Take(2).Select(i => i.ItemText));
            Assert.StartsWith("Places panels on main concrete slab edges", items[2].ItemText);
            Assert.StartsWith("Places panels in given shape and size", items[3].ItemText);
            Assert.Equal("AlvoNo.FloorPanelLayout.Commands.cShowSupportMenu", ((PushButton)items[0]).ClassName);
            // The slide-out's stack is built by GetDataFromCreatedMenuItem, which names WPF images
            // and so does not run under Mono: the stack is followed through the code.
            Assert.Equal(4, panel.SlideOutIndex);
        }

        [Fact]
        public void DocableAppLauncher_OffersThePalettesAndThePathConfiguration()
        {
            var menu = new DocableAppLauncher().CreateDocableAplicationMenus(null);

            Assert.Equal(5, menu.MenuGroups.Count);
            Assert.Equal("AlvoNo.FloorPanelLayout.Commands.cPathConfiguration", menu.MenuGroups.Last().MenuItems.Single().ClassName);
        }

        [Fact]
        public void PaletteTooltips_AreFoundThoughTheirKeysAreStoredAsToolTip()
        {
            // The palettes' command provider (it names WPF types, so it does not run here) asks
            // 002's MuiResource, the assembly's first, for "<command>Tooltip".
            var assembly = typeof(AlvoNo.FloorPanelLayout.Core.Core).Assembly;
            foreach (var command in new[] { "cInserHoles", "cPlaceFloor", "cFloorPlacementConfiguration", "cInsertGravityPoints", "cInsertOneGravityPoint", "cModifyPlacedFloors" })
                Assert.Equal(Ac.Mui.Localization.GetString(assembly, command + "ToolTip", null), Ac.Mui.Localization.GetString(assembly, command + "Tooltip", command + "Tooltip"));
        }

        [Fact]
        public void CoreStart_IsRefusedWithoutRunningTheAction()
        {
            var document = new Document();
            var uiDocument = new UIDocument(document);
            var uiApp = new UIApplication(new RevitApplication()) { ActiveUIDocument = uiDocument };
            uiDocument.Selection.Picks.Enqueue(new Floor(document, new Level(document, 0)));
            var core = new AlvoNo.FloorPanelLayout.Core.Core { uiApp = uiApp, action = "cAddOneFloorSupport", TransactionName = "Add", actionParam = "" };

            core.Start();

            // The floor pick the job would ask for first is still queued: the job never ran.
            Assert.Single(uiDocument.Selection.Picks);
        }

        [Fact]
        public void About_ShowsThePackageAndComponentAsUnlicensed()
        {
            string shown = null;
            void Close(object sender, System.EventArgs e)
            {
                var form = Ac.Products.Licence.Manager.LastShown;
                if (form == null || !form.Visible) return;
                Application.Idle -= Close;
                shown = form.Text + "|" + form.Controls["labelAboutText"].Text;
                form.Close();
            }
            Application.Idle += Close;

            var result = new AlvoNo.FloorPanelLayout.Commands.About().Start(null);

            Assert.Equal(Result.Succeeded, result);
            Assert.StartsWith("AlvoNo Tools|This product is licensed for use on", shown);
            Assert.Contains("Floor Panel Layout (FloorPanelLayout)", shown);
            Assert.Contains("Licence: unlicensed", shown);
        }
    }
}
