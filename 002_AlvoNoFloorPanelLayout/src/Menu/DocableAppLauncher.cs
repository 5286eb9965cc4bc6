/*
 * Builds the add-in's dockable menu model. It sets the language, then creates one group per
 * command: supports, modeless layout, create/modify panels, panels by room and path configuration.
 * Each group holds a single item whose id and class are the command's full type name and whose
 * path is this assembly. Deriving from MarshalByRefObject lets the launcher be called across
 * application domain boundaries.
 */
using System.Text;
using Ac.AppApi.Controllers.Interfaces;
using Ac.AppApi.Models.Menu;
using Ac.Mui;
using AlvoNo.FloorPanelLayout.Commands;
using AlvoNo.FloorPanelLayout.Commands.ByRoom;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.UI;

namespace AlvoNo.FloorPanelLayout.Menu
{
    /// <summary>
    /// With MarshalByRefObject, callers in another application domain work through a proxy, and the
    /// method runs in the domain that created the instance.
    /// </summary>
    [System.Serializable()]
    public class DocableAppLauncher : System.MarshalByRefObject, IDocableMenuCreator
    {
        public DocableAppLauncher()
            : base()
        { }

        /// <summary>
        /// The language is set first because every caption and tooltip below is read through
        /// Localization.GetString while the items are built.
        /// </summary>
        public DocableMenu CreateDocableAplicationMenus(UIApplication uiApp)
        {
            Localization.Language = AlvoNo.Utilities.AppDomainUtils.ConfigAppDomain.GetDesiredLanguage();

            // Each item points at this assembly's file, so its command class is loaded from here
            // by full type name.
            string panelPath = System.Reflection.Assembly.GetExecutingAssembly().Location;

            DocableMenu dockableMenu = new DocableMenu();

            ///////////////////////////////////////////////////////////////////
            // Floor Supports /////////////////////////////////////////////////
            ///////////////////////////////////////////////////////////////////
            DockableMenuItem dockableMenuItem1 = new DockableMenuItem(typeof(cShowSupportMenu).FullName,
                Localization.GetString("cShowSupportMenu"),
                panelPath,
                typeof(cShowSupportMenu).FullName);
            // The tooltip uses the key with a Tooltip suffix, while the caption uses the plain
            // key. For example, the caption key cShowSupportMenu pairs with the tooltip key
            // cShowSupportMenuTooltip.
            dockableMenuItem1.ToolTip = Localization.GetString("cShowSupportMenuTooltip");

            // Each group wraps exactly one item, and the groups are appended to MenuGroups in the
            // order they are built here.
            DocableMenuGroup pushGroup1 = new DocableMenuGroup();
            pushGroup1.Definition.Text = Localization.GetString("dockableMenuGroupFloorSupports");
            pushGroup1.MenuItems.Add(dockableMenuItem1);
            dockableMenu.MenuGroups.Add(pushGroup1);

            ///////////////////////////////////////////////////////////////////
            // Modeless Floor Panel ///////////////////////////////////////////
            ///////////////////////////////////////////////////////////////////
            DockableMenuItem dockableMenuItemModeless = new DockableMenuItem(typeof(cShowModelessMenu).FullName,
                Localization.GetString("cShowModelessMenuShort"),
                panelPath,
                typeof(cShowModelessMenu).FullName);
            dockableMenuItemModeless.ToolTip = Localization.GetString("cShowModelessMenuTooltip");

            DocableMenuGroup pushGroup2 = new DocableMenuGroup();
            pushGroup2.Definition.Text = Localization.GetString("dockableMenuGroupPanelLayoutPlanning");
            pushGroup2.MenuItems.Add(dockableMenuItemModeless);
            dockableMenu.MenuGroups.Add(pushGroup2);

            ///////////////////////////////////////////////////////////////////
            // Create/ Modify Panels //////////////////////////////////////////
            ///////////////////////////////////////////////////////////////////
            DockableMenuItem mnuCreateModifyPanels = new DockableMenuItem(typeof(cShowCreatePanelMenu).FullName,
                Localization.GetString("cShowCreatePanelMenuShort"),
                panelPath,
                typeof(cShowCreatePanelMenu).FullName);
            mnuCreateModifyPanels.ToolTip = Localization.GetString("cShowCreatePanelMenuTooltip");

            DocableMenuGroup pushGroup3 = new DocableMenuGroup();
            pushGroup3.Definition.Text = Localization.GetString("dockableMenuGroupCreateModifyPanels");
            pushGroup3.MenuItems.Add(mnuCreateModifyPanels);
            dockableMenu.MenuGroups.Add(pushGroup3);

            ///////////////////////////////////////////////////////////////////
            // Create Panels By Room //////////////////////////////////////////
            ///////////////////////////////////////////////////////////////////
            DockableMenuItem dockableMenuItemBRoom = new DockableMenuItem(typeof(cShowCreatePanelByRoomMenu).FullName,
                Localization.GetString("cShowCreatePanelByRoomMenu"),
                panelPath,
                typeof(cShowCreatePanelByRoomMenu).FullName);
            // Here the long key serves as both caption and tooltip, and the short key labels the
            // group. The other groups take their labels from dockableMenu keys instead.
            dockableMenuItemBRoom.ToolTip = Localization.GetString("cShowCreatePanelByRoomMenu");

            DocableMenuGroup pushGroupRoom = new DocableMenuGroup();
            pushGroupRoom.Definition.Text = Localization.GetString("cShowCreatePanelByRoomMenuShort");
            pushGroupRoom.MenuItems.Add(dockableMenuItemBRoom);
            dockableMenu.MenuGroups.Add(pushGroupRoom);


            ///////////////////////////////////////////////////////////////////
            // Configuracion
            ///////////////////////////////////////////////////////////////////
            DockableMenuItem dockableMenuItemConfig = new DockableMenuItem(typeof(cPathConfiguration).FullName,
                Localization.GetString("cPathConfiguration"),
                panelPath,
                typeof(cPathConfiguration).FullName);
            dockableMenuItemConfig.ToolTip = Localization.GetString("cPathConfigurationTooltip");

            DocableMenuGroup pushGroup4 = new DocableMenuGroup();
            pushGroup4.Definition.Text = Localization.GetString("dockableMenuPathConfiguration");
            pushGroup4.MenuItems.Add(dockableMenuItemConfig);
            dockableMenu.MenuGroups.Add(pushGroup4);

            // The returned menu holds five groups with one item each.
            return dockableMenu;
        }
    }
}
