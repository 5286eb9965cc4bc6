/*
 * Builds the add-in's ribbon panel: one drop-down button on a tab named by the component's
 * parameters, or by the package's when the component gives none. When Revit runs as the image
 * editor nothing is built. Otherwise the code sets the UI language, checks for a newer version
 * when started with Revit, then fills the drop-down with room, area and space commands in a fixed
 * order split into groups by separators. Space commands are disabled outside the Architecture and
 * Automation products, airflow commands appear only in supported regions, and an update entry
 * appears only when a newer version was found. MenuCreator.Create then makes the real ribbon
 * items, and contextual help is attached last.
 */
using Autodesk.Revit.UI;
using AlvoNo.Revit.MenuBuilder;
using System;
using System.IO;
using System.Reflection;
using CpnCmd = AlvoNo.Revit.RAS.Commands;
using Prop = AlvoNo.Revit.RAS.Properties;
using Localization = Ac.Mui.Localization;
using AlvoNo.Utilities.AppDomainUtils;
using AlvoNo.Revit.Extentions.AppVerCheckUtils;

namespace AlvoNo.Revit.RAS.Menu
{
    /// <summary>
    /// Has only static members; its two flags keep their values for the whole session.
    /// </summary>
    class CreateMenu
    {
        /// <summary>
        /// flag to be set when we initialized the menu at Revit start up time
        /// we are going to use it to trigger Version check
        /// </summary>
        public static bool InitializedFromRevitStartUp = false;

        /// <summary>
        /// Set to true in CreateRibbon when the product is neither Architecture nor Automation;
        /// nothing here sets it back to false.
        /// </summary>
        public static bool HidePlaceRoomBySpace = false;

        /// <summary>
        /// Entry point that supplies the tab name and uses the component's definition id and
        /// display name as the panel's id and name.
        /// </summary>
        public static void Create(UIControlledApplication application)
        {//just use method to call the main method

            // Uses the component's RibbonTabName when it holds non-whitespace text, and falls back
            // to the package's value otherwise.
            string ribbonTabName = (string.IsNullOrWhiteSpace(CurrentComponent.Component.Parameters.GetValue("RibbonTabName"))) ? CurrentPackage.Package.Parameters.GetValue("RibbonTabName") : CurrentComponent.Component.Parameters.GetValue("RibbonTabName");
            CreateRibbon(application, ribbonTabName, CurrentComponent.Component.Definition.Id, CurrentComponent.Component.DisplayName);
        }

        /// <summary>
        /// Describes the whole menu through MenuBuilder objects first and creates the real ribbon
        /// only at the end, so every item and flag must be set before MenuCreator.Create.
        /// </summary>
        public static void CreateRibbon(UIControlledApplication application, string ribbonTabName, string panelId, string panelName)
        {//main menu creation method

            //if revit is started as IMAGE EDITOR the menu is not created
            if (application.ControlledApplication.Product == Autodesk.Revit.ApplicationServices.ProductType.ImageEditor )
            { }
            else
            {
                // This runs before any GetString call below, so every caption is read in the
                // chosen language.
                Localization.Language = ConfigAppDomain.GetDesiredLanguage(CurrentPackage.InstalledPackage.Language);//Set the Language accordingly with addin configuration
                // Outside Architecture and Automation the room-by-space option is flagged as
                // hidden; the same test later disables the space commands.
                if(application.ControlledApplication.Product != Autodesk.Revit.ApplicationServices.ProductType.Architecture &&
                    application.ControlledApplication.Product != Autodesk.Revit.ApplicationServices.ProductType.Automation)
                {
                    HidePlaceRoomBySpace = true;
                }

                // Every command is registered against this assembly's file path and its own full
                // type name, which is how the ribbon finds the class to run.
                string assembly = Assembly.GetExecutingAssembly().Location;
                Panel panel = new Panel(panelId, panelName);

                // The panel holds only this drop-down. Each Add below appends an item in the order
                // shown to the user.
                DropDownButton mainButton = new DropDownButton(panelId, panelName);

                // Stays false unless the startup check below reports an update, which keeps the
                // update item and the update look of the button off.
                bool newVersionAvailable = false;

                // The version check runs only when InitializedFromRevitStartUp is true.
                if (InitializedFromRevitStartUp)
                {
                    string url = "";
                    string appName = "";
                    try
                    {
                        // If the lookup throws, appName stays empty and the check still runs with
                        // it.
                        appName = CurrentComponent.Component.Parameters.GetValue("AppShortName");
                    }
                    catch
                    { }

                    // Compares the package's id and version parts with what the check reports and
                    // fills url by reference.
                    newVersionAvailable = VersionCheck.IsUpdateRequiredForCurrentBuild(appName, ref url, CurrentPackage.Package.Definition.Id, CurrentPackage.Package.VersionMinor, 
                                                                                                        CurrentPackage.Package.Definition.VersionMajor, CurrentPackage.Package.VersionBuild);

                    // The address is kept on commandUpdate, the command class behind the update
                    // item added near the end.
                    CpnCmd.commandUpdate.UpdateUrl = url;
                }

                // The button's picture depends on the check result, so this must come after it.
                CurrentComponent.SetBitmapForMainButton(mainButton, newVersionAvailable);
                panel.Items.Add(mainButton);

                // Room group starts here, after the load-configuration item and a separator.
                mainButton.Items.Add(
                new MenuBuilder.Command(
                    typeof(CpnCmd.CommandDataLoadConfiguration).FullName,
                     Localization.GetString("commandDataLoadConfiguration"),
                    assembly,
                     typeof(CpnCmd.CommandDataLoadConfiguration).FullName
                     )
                );

                // Separators only split the list into groups and run no command.
                mainButton.Items.Add(new MenuBuilder.Separator());


                mainButton.Items.Add(
                new MenuBuilder.Command(
                    typeof(CpnCmd.CommandRoomPlacementConfiguration).FullName,
                     Localization.GetString("commandRoomPlacementConfiguration"),
                    assembly,
                     typeof(CpnCmd.CommandRoomPlacementConfiguration).FullName
                     )
                );
                
                    mainButton.Items.Add(
                    new MenuBuilder.Command(
                    typeof(CpnCmd.CommandPlaceRooms).FullName,
                    Localization.GetString("commandPlaceRoom"),
                    assembly,
                    typeof(CpnCmd.CommandPlaceRooms).FullName
                    )
                );

                mainButton.Items.Add(
                    new MenuBuilder.Command(
                    typeof(CpnCmd.CommandMatchPropertiesRoom).FullName,
                    Localization.GetString("commandMatchPropertiesRoom"),
                    assembly,
                    typeof(CpnCmd.CommandMatchPropertiesRoom).FullName
                    )
                );

                mainButton.Items.Add(
                    new Command(
                    typeof(CpnCmd.commandModifyElementsRoom).FullName,
                    Localization.GetString("commandModifyElementsRoom"),
                    assembly,
                    typeof(CpnCmd.commandModifyElementsRoom).FullName
                    )
                );

                mainButton.Items.Add(
                    new Command(
                    typeof(CpnCmd.CommandCopyElementRoom).FullName,
                    Localization.GetString("commandCopyElementRoom"),
                    assembly,
                    typeof(CpnCmd.CommandCopyElementRoom).FullName
                    )
                );

                mainButton.Items.Add(new MenuBuilder.Separator());

                // This item and the next two pass a null image, while the help and about items
                // pass icons.
                mainButton.Items.Add(
                    new Command(
                    typeof(CpnCmd.CommandConfigForWindowsFloorsDoors).FullName,
                    Localization.GetString("CommandConfigForWindowsFloorsDoors"),
                    assembly,
                    typeof(CpnCmd.CommandConfigForWindowsFloorsDoors).FullName,
                    null
                    )
                );


                mainButton.Items.Add(
                    new Command(
                    typeof(CpnCmd.CommandUpdateArea).FullName,
                    Localization.GetString("CommandUpdateArea"),
                    assembly,
                    typeof(CpnCmd.CommandUpdateArea).FullName,
                    null
                    )
                );


                mainButton.Items.Add(
                    new Command(
                    typeof(CpnCmd.CommandUpdateFloorElevations).FullName,
                    Localization.GetString("CommandUpdateFloorElevations"),
                    assembly,
                    typeof(CpnCmd.CommandUpdateFloorElevations).FullName,
                    null
                    )
                );

                // Area group follows: configuration, creating boundaries and areas, and modifying
                // areas.
                mainButton.Items.Add(new MenuBuilder.Separator());

                mainButton.Items.Add(
                    new Command(
                    typeof(CpnCmd.commandConfiguration).FullName,
                    Localization.GetString("commandConfiguration"),
                    assembly,
                    typeof(CpnCmd.commandConfiguration).FullName
                    )
                );

                // The caption key differs from the class name, so the text shown is whatever that
                // key holds.
                mainButton.Items.Add(
                    new Command(
                    typeof(CpnCmd.commandCreateBoundariesAndAreas).FullName,
                    Localization.GetString("commandInsertAreaFromDefault2"),
                    assembly,
                    typeof(CpnCmd.commandCreateBoundariesAndAreas).FullName
                    )

                );

                mainButton.Items.Add(
                    new Command(
                    typeof(CpnCmd.commandModifyElementsAreas).FullName,
                    Localization.GetString("commandModifyElementsAreas"),
                    assembly,
                    typeof(CpnCmd.commandModifyElementsAreas).FullName
                    )
                );

                mainButton.Items.Add(new MenuBuilder.Separator());

                // Space commands are kept in variables rather than added inline, so they can be
                // disabled before they are added to the menu.
                Command btnSpacePlacementConfiguration = new MenuBuilder.Command(
                    typeof(CpnCmd.CommandSpacePlacementConfiguration).FullName,
                     Localization.GetString("commandSpacePlacementConfiguration"),
                    assembly,
                     typeof(CpnCmd.CommandSpacePlacementConfiguration).FullName
                     );

                Command btnAutomaticalyPlaceSpace = new MenuBuilder.Command(
                    typeof(CpnCmd.CommandAutomaticalyPlaceSpace).FullName,
                    Localization.GetString("commandAutomaticalyPlaceSpace"),
                    assembly,
                    typeof(CpnCmd.CommandAutomaticalyPlaceSpace).FullName
                    );

                Command btnPlaceSpace = new MenuBuilder.Command(
                    typeof(CpnCmd.CommandPlaceSapce).FullName,
                    Localization.GetString("commandPlaceSpace"),
                    assembly,
                    typeof(CpnCmd.CommandPlaceSapce).FullName
                    );


                Command btnPlaceSpaceBySelectedRoom = new MenuBuilder.Command(
                    typeof(CpnCmd.CommandPlaceSpaceBySelectedRoom).FullName,
                    Localization.GetString("commandPlaceSpaceBySelectedRoom"),
                    assembly,
                    typeof(CpnCmd.CommandPlaceSpaceBySelectedRoom).FullName
                    );

                Command btnDivideSpace = new MenuBuilder.Command(
                    typeof(CpnCmd.CommandDivideSpace).FullName,
                    Localization.GetString("commandDivideSpace"),
                    assembly,
                    typeof(CpnCmd.CommandDivideSpace).FullName
                    );

                Command btnCalculateSpecifiedSupplyAirflow = new MenuBuilder.Command(
                    typeof(CpnCmd.CommandCalculateSpecifiedSupplyAirflow).FullName,
                     Localization.GetString("commandCalculateSpecifiedSupplyAirflow"),
                    assembly,
                     typeof(CpnCmd.CommandCalculateSpecifiedSupplyAirflow).FullName
                     );

                Command btnCalculateSpecifiedExhaustAirflow = new MenuBuilder.Command(
                    typeof(CpnCmd.CommandCalculateSpecifiedExhaustAirflow).FullName,
                     Localization.GetString("commandCalculateSpecifiedExhaustAirflow"),
                    assembly,
                     typeof(CpnCmd.CommandCalculateSpecifiedExhaustAirflow).FullName
                     );

                Command btnCopyElementSpace = new Command(
                    typeof(CpnCmd.CommandCopyElementSpace).FullName,
                    Localization.GetString("commandCopyElementSpace"),
                    assembly,
                    typeof(CpnCmd.CommandCopyElementSpace).FullName
                    );

                // Same product test as for HidePlaceRoomBySpace. The seven listed space and
                // airflow items stay in the list but disabled. Copy-space, match-properties and
                // modify-space are not touched and stay enabled.
                if (application.ControlledApplication.Product != Autodesk.Revit.ApplicationServices.ProductType.Architecture && 
                    application.ControlledApplication.Product != Autodesk.Revit.ApplicationServices.ProductType.Automation)
                {
                    btnAutomaticalyPlaceSpace.Enabled = false;
                    btnSpacePlacementConfiguration.Enabled = false;
                    btnPlaceSpace.Enabled = false;
                    btnPlaceSpaceBySelectedRoom.Enabled = false;
                    btnDivideSpace.Enabled = false;
                    btnCalculateSpecifiedSupplyAirflow.Enabled = false;
                    btnCalculateSpecifiedExhaustAirflow.Enabled = false;
                }

                // Added in this order whatever their enabled state; the airflow buttons wait for
                // the region check below.
                mainButton.Items.Add(btnSpacePlacementConfiguration);
                mainButton.Items.Add(btnAutomaticalyPlaceSpace);

                mainButton.Items.Add(btnPlaceSpaceBySelectedRoom);
                mainButton.Items.Add(btnPlaceSpace);

                mainButton.Items.Add(btnDivideSpace);


                // Built inline because, unlike the variables above, it is never disabled.
                mainButton.Items.Add(
                    new Command(
                    typeof(CpnCmd.CommandMatchPropertiesSpace).FullName,
                    Localization.GetString("commandMatchPropertiesSpace"),
                    assembly,
                    typeof(CpnCmd.CommandMatchPropertiesSpace).FullName
                    )
                );

                mainButton.Items.Add(
                    new Command(
                    typeof(CpnCmd.commandModifyElementsSpace).FullName,
                    Localization.GetString("commandModifyElementsSpace"),
                    assembly,
                    typeof(CpnCmd.commandModifyElementsSpace).FullName
                    )
                );

                // Copy-space closes the space group; the separator after it opens the airflow
                // group or, with no airflow items, the help group.
                mainButton.Items.Add(btnCopyElementSpace);
                mainButton.Items.Add(new MenuBuilder.Separator());

                // The two airflow commands and their separator are added only in supported
                // regions; elsewhere they are built but never shown.
                if (GlobalParameters.GlobalParameters.CheckIfCurrentRegionIsSupported())
                {
                    mainButton.Items.Add(btnCalculateSpecifiedSupplyAirflow);
                    mainButton.Items.Add(btnCalculateSpecifiedExhaustAirflow);
                    mainButton.Items.Add(new MenuBuilder.Separator());
                }

                // Help and About carry their own 16x16 icons from the project resources.
                mainButton.Items.Add(
                    new Command(
                    typeof(CpnCmd.commandEHelp).FullName,
                    Localization.GetString("commandEHelp"),
                    assembly,
                    typeof(CpnCmd.commandEHelp).FullName,
                    Prop.Resources.icon_16x16_Help
                    )
                );

                mainButton.Items.Add(
                    new Command(
                    typeof(CpnCmd.commandAbout).FullName,
                    Localization.GetString("commandAbout"),
                    assembly,
                    typeof(CpnCmd.commandAbout).FullName,
                    Prop.Resources.icon_16x16_about1
                    )
                );


                // Present only when the startup check found a newer build; its caption is made
                // from the package's component count and display name.
                if (newVersionAvailable)
                {
                    mainButton.Items.Add(
                    new Command(
                    typeof(CpnCmd.commandUpdate).FullName,
                    VersionCheck.GetUpdateFunctionName(CurrentPackage.Package.Components.Count, CurrentPackage.Package.DisplayName),
                    assembly,
                    typeof(CpnCmd.commandUpdate).FullName,
                    Prop.Resources.RecommendedUpdate
                    )
                );
                }


                // Turns the described panel into real ribbon items under the tab;
                // mainButton.CreatedButton is read below, so help can be attached only after this
                // call.
                MenuCreator.Create(application, panel, ribbonTabName);

                //context help
                try
                {
                    // One help object, pointing at the CHM file path given by commandEHelp, is
                    // shared by the drop-down and each of its items. Any exception is caught,
                    // leaving the menu in place without context help.
                    ContextualHelp contextualHelp = new ContextualHelp(ContextualHelpType.ChmFile, CpnCmd.commandEHelp.GetHelpURL());
                    mainButton.CreatedButton.SetContextualHelp(contextualHelp);

                    // Each created drop-down item gets the same help, so the same help opens from
                    // any entry.
                    var pushBtnItems = mainButton.CreatedButton.GetItems();
                    foreach (PushButton pushBtnItem in pushBtnItems)
                    {
                        pushBtnItem.SetContextualHelp(contextualHelp);
                    }
                }
                catch { }



            }
        }
    }
}
