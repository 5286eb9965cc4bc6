using System.Linq;
using System.Windows.Forms;
using AlvoNo.Revit.RAS.Applications;
using AlvoNo.Revit.RAS.Menu;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Xunit;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlvoNo.Tests.RAS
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
        public void CreateMenu_BuildsOneDropDownWithEveryCommand()
        {
            var application = new UIControlledApplication();

            CreateMenu.Create(application);

            var panel = Assert.Single(application.AllPanels);
            Assert.Equal("AlvoNo", panel.TabName);
            Assert.Equal("Rooms Areas Spaces", panel.Title);
            var dropDown = Assert.IsType<PulldownButton>(Assert.Single(panel.GetItems()));
            var items = dropDown.GetItems();
            // 22 commands, Help and About; the update item appears only when a newer build is known.
            Assert.Equal(24, items.Count);
            Assert.Equal("Create Excel table", items[0].ItemText);
            Assert.Equal("AlvoNo.Revit.RAS.Commands.commandAbout", items.Last().ClassName);
            Assert.Equal(new[] { 1, 6, 9, 12, 20, 22 }, dropDown.SeparatorIndexes);
            Assert.All(items, i => Assert.True(i.Enabled));
        }

        [Fact]
        public void CreateMenu_GreysOutSpaceAndAirflowCommandsForOtherProducts()
        {
            var application = new UIControlledApplication();
            application.ControlledApplication.Product = ProductType.MEP;

            CreateMenu.Create(application);

            var items = ((PulldownButton)application.AllPanels.Single().GetItems().Single()).GetItems();
            var disabled = items.Where(i => !i.Enabled).Select(i => i.ClassName.Split('.').Last()).ToList();
            Assert.Equal(new[] { "CommandSpacePlacementConfiguration", "CommandAutomaticalyPlaceSpace", "CommandPlaceSpaceBySelectedRoom",
                "CommandPlaceSapce", "CommandDivideSpace", "CommandCalculateSpecifiedSupplyAirflow", "CommandCalculateSpecifiedExhaustAirflow" }, disabled);
        }

        [Fact]
        public void DocableAppLauncher_OffersTheManagerGroupsAndOnMepOnlyHelp()
        {
            var uiApp = new UIApplication(new RevitApplication());
            var menu = new DocableAppLauncher().CreateDocableAplicationMenus(uiApp);
            uiApp.Application.Product = ProductType.MEP;
            var mepMenu = new DocableAppLauncher().CreateDocableAplicationMenus(uiApp);

            Assert.Equal(new[] { "Configuration:", "Copy the Place Room Configuration", "Copy placement of areas", "Copy placement of spaces", "Help" }, menu.MenuGroups.Select(g => g.Definition.Text));
            Assert.Equal("AlvoNo.Revit.RAS.Commands.commandModifyElementsAreas", menu.MenuGroups[2].MenuItems.Last().ClassName);
            Assert.Equal("Help", mepMenu.MenuGroups.Single().Definition.Text);
        }

        [Fact]
        public void CoreStart_IsRefusedWithoutRunningTheAction()
        {
            var document = new Document();
            var level = new Level(document, 0);
            document.ActiveView = new ViewPlan(document, ViewType.FloorPlan, level);
            var uiDocument = new UIDocument(document);
            uiDocument.Selection.Picks.Enqueue(new XYZ(1, 1, 0));
            var core = new AlvoNo.Revit.RAS.Core.Core { uiApp = new UIApplication(new RevitApplication()) { ActiveUIDocument = uiDocument }, action = "PlaceRooms", actionParam = "" };

            core.Start();

            Assert.Single(uiDocument.Selection.Picks);
            Assert.Empty(new FilteredElementCollector(document).OfClass(typeof(Room)));
        }

        [Fact]
        public void About_ShowsTheComponentAsUnlicensed()
        {
            string shown = null;
            void Close(object sender, System.EventArgs e)
            {
                var form = Ac.Products.Licence.Manager.LastShown;
                if (form == null || !form.Visible || !form.Controls["labelAboutText"].Text.Contains("(RAS)")) return;
                System.Windows.Forms.Application.Idle -= Close;
                shown = form.Controls["labelAboutText"].Text;
                form.Close();
            }
            System.Windows.Forms.Application.Idle += Close;

            var result = new AlvoNo.Revit.RAS.Commands.commandAbout().Start(null);

            Assert.Equal(Result.Succeeded, result);
            Assert.StartsWith("the about text", shown);
            Assert.Contains("Rooms Areas Spaces (RAS)", shown);
            Assert.Contains("Licence: unlicensed", shown);
        }
    }
}
