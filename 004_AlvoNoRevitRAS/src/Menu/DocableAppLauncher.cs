/*
 * Builds the description of a dockable menu as named groups of items. Each item pairs a command's
 * full type name with a localized label and the path of this assembly. The Revit product type
 * decides which groups are built and which space items are disabled. A region check decides
 * whether the two airflow items are added at all. The Help group is added on every path, and it is
 * always last.
 */
using System;
using System.Reflection;
using Ac.AppApi.Controllers.Interfaces;
using Ac.AppApi.Models.Menu;

using Autodesk.Revit.UI;

namespace AlvoNo.Revit.RAS.Menu
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets a caller in another application domain work through a
    /// proxy instead of a copy of the object.
    /// </summary>
    [Serializable]
    public class DocableAppLauncher : MarshalByRefObject, IDocableMenuCreator
    {
        /// <summary>
        /// Each call builds a new menu from scratch and reads the product type from the running
        /// application. It also writes two pieces of static state along the way: the localization
        /// language and, on some products, a flag on CreateMenu.
        /// </summary>
        public DocableMenu CreateDocableAplicationMenus(UIApplication uiApp)
        {
            // Every item gets this path, and it gets the command's full type name twice, as both
            // its first and its fourth constructor argument.
            var assemblyLocation = Assembly.GetExecutingAssembly().Location;
            var docableMenu = new DocableMenu();

            // On the MEP product none of the Configuration, Room, Area or Space groups are built,
            // and the returned menu holds only the Help group.
            if (uiApp.Application.Product != Autodesk.Revit.ApplicationServices.ProductType.MEP)
            {
                // The language is set only inside this branch. On MEP the Help labels further down
                // use whatever language is already current.
                Ac.Mui.Localization.Language = Utilities.AppDomainUtils.ConfigAppDomain.GetDesiredLanguage();

                // Reached only for non-MEP products, this sets the flag for any product that is
                // neither Architecture nor BDS. Nothing here ever sets it back to false, so once
                // set it stays true for later calls.
                if (uiApp.Application.Product is not Autodesk.Revit.ApplicationServices.ProductType.Architecture and not Autodesk.Revit.ApplicationServices.ProductType.BDS)
                {
                    CreateMenu.HidePlaceRoomBySpace = true;
                }

                //Configuration
                var groupConfiguration = new DocableMenuGroup();
                // Group titles pass an English text as a second argument to GetString, while item
                // labels pass only a key.
                groupConfiguration.Definition.Text = Ac.Mui.Localization.GetString("groupConfiguration", "Configuration");
                var itemDataLoadConfiguration = new DockableMenuItem(typeof(Commands.CommandDataLoadConfiguration).FullName, Ac.Mui.Localization.GetString("commandDataLoadConfiguration"), assemblyLocation, typeof(Commands.CommandDataLoadConfiguration).FullName);
                groupConfiguration.MenuItems.Add(itemDataLoadConfiguration);

                docableMenu.MenuGroups.Add(groupConfiguration);

                //Room placement
                var itemRoomPlacementConfiguration = new DockableMenuItem(typeof(Commands.CommandRoomPlacementConfiguration).FullName, Ac.Mui.Localization.GetString("commandRoomPlacementConfiguration"), assemblyLocation, typeof(Commands.CommandRoomPlacementConfiguration).FullName);
                var itemPlaceRooms = new DockableMenuItem(typeof(Commands.CommandPlaceRooms).FullName, Ac.Mui.Localization.GetString("commandPlaceRoom"), assemblyLocation, typeof(Commands.CommandPlaceRooms).FullName);

                var groupRoomPlacement = new DocableMenuGroup();
                groupRoomPlacement.Definition.Text = Ac.Mui.Localization.GetString("groupRoomPlacement", "Room Manager");
                groupRoomPlacement.MenuItems.Add(itemRoomPlacementConfiguration);
                groupRoomPlacement.MenuItems.Add(itemPlaceRooms);

                var itemMatchPropertiesRoom = new DockableMenuItem(typeof(Commands.CommandMatchPropertiesRoom).FullName, Ac.Mui.Localization.GetString("commandMatchPropertiesRoom"), assemblyLocation, typeof(Commands.CommandMatchPropertiesRoom).FullName);
                groupRoomPlacement.MenuItems.Add(itemMatchPropertiesRoom);

                // The variable names do not match their commands. This variable holds the
                // modify-elements command, and the next one holds the copy-element command.
                var itemCopyElementRoom = new DockableMenuItem(typeof(Commands.commandModifyElementsRoom).FullName, Ac.Mui.Localization.GetString("commandModifyElementsRoom"), assemblyLocation, typeof(Commands.commandModifyElementsRoom).FullName);
                groupRoomPlacement.MenuItems.Add(itemCopyElementRoom);

                var itemCopyElementRoom1 = new DockableMenuItem(typeof(Commands.CommandCopyElementRoom).FullName, Ac.Mui.Localization.GetString("commandCopyElementRoom"), assemblyLocation, typeof(Commands.CommandCopyElementRoom).FullName);
                groupRoomPlacement.MenuItems.Add(itemCopyElementRoom1);

                var itemConfigForWindowsFloorsDoors = new DockableMenuItem(typeof(Commands.CommandConfigForWindowsFloorsDoors).FullName, Ac.Mui.Localization.GetString("CommandConfigForWindowsFloorsDoors"), assemblyLocation, typeof(Commands.CommandConfigForWindowsFloorsDoors).FullName);
                groupRoomPlacement.MenuItems.Add(itemConfigForWindowsFloorsDoors);

                var itemUpdateArea = new DockableMenuItem(typeof(Commands.CommandUpdateArea).FullName, Ac.Mui.Localization.GetString("CommandUpdateArea"), assemblyLocation, typeof(Commands.CommandUpdateArea).FullName);
                groupRoomPlacement.MenuItems.Add(itemUpdateArea);

                // Added inline as the last Room group item, so nothing else refers to it.
                groupRoomPlacement.MenuItems.Add(new DockableMenuItem(typeof(Commands.CommandUpdateFloorElevations).FullName, Ac.Mui.Localization.GetString("CommandUpdateFloorElevations"), assemblyLocation, typeof(Commands.CommandUpdateFloorElevations).FullName));
                docableMenu.MenuGroups.Add(groupRoomPlacement);

                //Area Placement

                var commandAreaPlacementConfiguration = new DockableMenuItem(typeof(Commands.commandConfiguration).FullName, Ac.Mui.Localization.GetString("commandConfiguration"), assemblyLocation, typeof(Commands.commandConfiguration).FullName);
                var commandCreateBoundariesAndAreas = new DockableMenuItem(typeof(Commands.commandCreateBoundariesAndAreas).FullName, Ac.Mui.Localization.GetString("commandInsertAreaFromDefault2"), assemblyLocation, typeof(Commands.commandCreateBoundariesAndAreas).FullName);

                var groupAreaPlacement = new DocableMenuGroup();
                groupAreaPlacement.Definition.Text = Ac.Mui.Localization.GetString("groupAreaPlacement", "Area Manager");
                groupAreaPlacement.MenuItems.Add(commandAreaPlacementConfiguration);
                groupAreaPlacement.MenuItems.Add(commandCreateBoundariesAndAreas);

                var itemModifyElementsAreas = new DockableMenuItem(typeof(Commands.commandModifyElementsAreas).FullName, Ac.Mui.Localization.GetString("commandModifyElementsAreas"), assemblyLocation, typeof(Commands.commandModifyElementsAreas).FullName);
                groupAreaPlacement.MenuItems.Add(itemModifyElementsAreas);

                docableMenu.MenuGroups.Add(groupAreaPlacement);

                //Space Placement
                var itemSpacePlacementConfiguration = new DockableMenuItem(typeof(Commands.CommandSpacePlacementConfiguration).FullName, Ac.Mui.Localization.GetString("commandSpacePlacementConfiguration"), assemblyLocation, typeof(Commands.CommandSpacePlacementConfiguration).FullName);
                var itemAutomaticalyPlaceSpace = new DockableMenuItem(typeof(Commands.CommandAutomaticalyPlaceSpace).FullName, Ac.Mui.Localization.GetString("commandAutomaticalyPlaceSpace"), assemblyLocation, typeof(Commands.CommandAutomaticalyPlaceSpace).FullName);
                var itemPlaceSpace = new DockableMenuItem(typeof(Commands.CommandPlaceSapce).FullName, Ac.Mui.Localization.GetString("commandPlaceSpace"), assemblyLocation, typeof(Commands.CommandPlaceSapce).FullName);
                var itemPlaceSpaceBySelectedRoom = new DockableMenuItem(typeof(Commands.CommandPlaceSpaceBySelectedRoom).FullName, Ac.Mui.Localization.GetString("commandPlaceSpaceBySelectedRoom"), assemblyLocation, typeof(Commands.CommandPlaceSpaceBySelectedRoom).FullName);
                var itemDivideSpace = new DockableMenuItem(typeof(Commands.CommandDivideSpace).FullName, Ac.Mui.Localization.GetString("commandDivideSpace"), assemblyLocation, typeof(Commands.CommandDivideSpace).FullName);
                var itemCalculateSpecifiedSupplyAirflow = new DockableMenuItem(typeof(Commands.CommandCalculateSpecifiedSupplyAirflow).FullName, Ac.Mui.Localization.GetString("commandCalculateSpecifiedSupplyAirflow"), assemblyLocation, typeof(Commands.CommandCalculateSpecifiedSupplyAirflow).FullName);
                var itemCalculateSpecifiedExhaustAirflow = new DockableMenuItem(typeof(Commands.CommandCalculateSpecifiedExhaustAirflow).FullName, Ac.Mui.Localization.GetString("commandCalculateSpecifiedExhaustAirflow"), assemblyLocation, typeof(Commands.CommandCalculateSpecifiedExhaustAirflow).FullName);
                var itemCopyElementSpace = new DockableMenuItem(typeof(Commands.CommandCopyElementSpace).FullName, Ac.Mui.Localization.GetString("commandCopyElementSpace"), assemblyLocation, typeof(Commands.CommandCopyElementSpace).FullName);

                // This is the same product test as above. On a product other than Architecture or
                // BDS, seven space items are disabled but still added to the group. The
                // match-properties, modify and copy space items stay enabled on every product.
                if (uiApp.Application.Product is not Autodesk.Revit.ApplicationServices.ProductType.Architecture and not Autodesk.Revit.ApplicationServices.ProductType.BDS)
                {
                    itemAutomaticalyPlaceSpace.Enabled = false;
                    itemPlaceSpaceBySelectedRoom.Enabled = false;
                    itemPlaceSpace.Enabled = false;
                    itemDivideSpace.Enabled = false;
                    itemCalculateSpecifiedSupplyAirflow.Enabled = false;
                    itemCalculateSpecifiedExhaustAirflow.Enabled = false;
                    itemSpacePlacementConfiguration.Enabled = false;
                }

                var groupSpacePlacement = new DocableMenuGroup();
                groupSpacePlacement.Definition.Text = Ac.Mui.Localization.GetString("groupSpacePlacement", "Space Manager");
                // The add order is configuration, automatic placement, placement by selected room,
                // manual placement, then divide. This differs from the order in which these items
                // were created above.
                groupSpacePlacement.MenuItems.Add(itemSpacePlacementConfiguration);
                groupSpacePlacement.MenuItems.Add(itemAutomaticalyPlaceSpace);
                groupSpacePlacement.MenuItems.Add(itemPlaceSpaceBySelectedRoom);
                groupSpacePlacement.MenuItems.Add(itemPlaceSpace);
                groupSpacePlacement.MenuItems.Add(itemDivideSpace);

                var commandMatchPropertiesSpace = new DockableMenuItem(typeof(Commands.CommandMatchPropertiesSpace).FullName, Ac.Mui.Localization.GetString("commandMatchPropertiesSpace"), assemblyLocation, typeof(Commands.CommandMatchPropertiesSpace).FullName);
                groupSpacePlacement.MenuItems.Add(commandMatchPropertiesSpace);

                var itemModifyElementsSpace = new DockableMenuItem(typeof(Commands.commandModifyElementsSpace).FullName, Ac.Mui.Localization.GetString("commandModifyElementsSpace"), assemblyLocation, typeof(Commands.commandModifyElementsSpace).FullName);
                groupSpacePlacement.MenuItems.Add(itemModifyElementsSpace);

                // The copy item was created together with the other space items but is only added
                // here, after the modify item.
                groupSpacePlacement.MenuItems.Add(itemCopyElementSpace);

                // When the region check fails, both airflow items are left out of the menu
                // entirely, even though they were created and possibly disabled above. When it
                // passes, they come last in the Space group.
                if (GlobalParameters.GlobalParameters.CheckIfCurrentRegionIsSupported())
                {
                    groupSpacePlacement.MenuItems.Add(itemCalculateSpecifiedSupplyAirflow);
                    groupSpacePlacement.MenuItems.Add(itemCalculateSpecifiedExhaustAirflow);
                }

                docableMenu.MenuGroups.Add(groupSpacePlacement);
            }

            // Help and About are the only items given icons, and they are built for every product,
            // MEP included.
            var itemHelp = new DockableMenuItem(typeof(Commands.commandEHelp).FullName, Ac.Mui.Localization.GetString("commandEHelp"), assemblyLocation, typeof(Commands.commandEHelp).FullName, Properties.Resources.icon_16x16_Help);
            var itemAbout = new DockableMenuItem(typeof(Commands.commandAbout).FullName, Ac.Mui.Localization.GetString("commandAbout"), assemblyLocation, typeof(Commands.commandAbout).FullName, Properties.Resources.icon_16x16_about1);

            var groupHelp = new DocableMenuGroup();
            groupHelp.Definition.Text = Ac.Mui.Localization.GetString("labelHelp", "Help");
            groupHelp.MenuItems.Add(itemHelp);
            groupHelp.MenuItems.Add(itemAbout);
            // On MEP the Help group is the only group in the returned menu. On other products it
            // follows Configuration, Room, Area and Space.
            docableMenu.MenuGroups.Add(groupHelp);

            return docableMenu;
        }
    }
}
