/*
 * Builds the add-in's Revit ribbon panel. Create picks the tab name and hands off to CreateRibbon.
 * CreateRibbon sets the app context and language and optionally runs a version check. It then lets
 * MenuCreator set up the panel and adds four push buttons with separators, followed by a slide-out
 * stack of three commands. Last, it hides a placeholder item, and also the update command when no
 * update was found. GetDataFromCreatedMenuItem turns the Command wrappers into the PushButtonData
 * that the stack needs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AlvoNo.FloorPanelLayout.Commands;
using AlvoNo.FloorPanelLayout.Commands.ByRoom;
using AlvoNo.FloorPanelLayout.Properties;
using AlvoNo.Revit.Extentions.AppVerCheckUtils;
using AlvoNo.Revit.MenuBuilder;
using AlvoNo.Utilities.AppDomainUtils;
using AlvoNo.Utilities.Enums;
using Autodesk.Revit.UI;

namespace AlvoNo.FloorPanelLayout.Menu
{
    internal class CreateMenu
    {
        /// <summary>
        /// CreateRibbon reads this flag. While it is false the version check is skipped and
        /// updateAvailable stays false, so the final loop marks the update command invisible
        /// whenever it finds it.
        /// </summary>
        public static bool InitializedFromRevitStartUp = false;
        public static bool IncludeInsertGravityPointFunctionality = true;
        public static void Create(UIControlledApplication application)
        {
            // A null, empty or whitespace component value falls through to the package value. For
            // example, a component value of "  " gives the package's RibbonTabName.
            string ribbonTabName = !string.IsNullOrWhiteSpace(CurrentComponent.Component.Parameters.GetValue("RibbonTabName"))
                                      ?
                                       CurrentComponent.Component.Parameters.GetValue("RibbonTabName")
                                      : CurrentPackage.Package.Parameters.GetValue("RibbonTabName");

            // The component's definition Id becomes the panel Id, and its display name becomes the
            // panel caption.
            CreateRibbon(application,
                        ribbonTabName,
                        CurrentComponent.Component.Definition.Id,
                        CurrentComponent.Component.DisplayName);
        }

        /// <summary>
        /// Takes an explicit tab, panel Id and caption. All work after the update check sits in one
        /// try with an empty catch, so an exception while adding buttons stops the rest of the
        /// ribbon without notice. Items added before the exception stay on the panel.
        /// </summary>
        public static void CreateRibbon(UIControlledApplication application, string ribbonTabName, string panelId, string panelName)
        {
            AlvoNo.Wpf.Styles.AcAppContext.AppContext.SetContext(EAppContext.Revit18);
            Ac.Mui.Localization.Language = ConfigAppDomain.GetDesiredLanguage();

            // Every button points at this assembly's file, and its class name is the command's
            // full type name, so Revit resolves the command from here.
            string panelPath = Assembly.GetExecutingAssembly().Location;

            Panel panel = new Panel(panelId, panelName);

            // This flag becomes true only when the startup flag is set and the version check
            // reports an update. It selects the main button's bitmap and decides whether the
            // update command stays visible.
            bool updateAvailable = false;
            if (InitializedFromRevitStartUp)
            {
                string outputUrl = "";
                string appShortName = "";
                // If reading the parameter throws, the short name stays empty and the version
                // check still runs with it.
                try { appShortName = CurrentComponent.Component.Parameters.GetValue("AppShortName"); }
                catch { }
                // The check fills outputUrl through ref, and the value is stored in
                // CommandUpdate.UpdateUrl. If the check leaves it unchanged, it stays empty.
                updateAvailable = VersionCheck.IsUpdateRequiredForCurrentBuild(appShortName, ref outputUrl, CurrentPackage.Package.Definition.Id, CurrentPackage.Package.VersionMinor, CurrentPackage.Package.Definition.VersionMajor, CurrentPackage.Package.VersionBuild);
                CommandUpdate.UpdateUrl = outputUrl;
            }

            try
            {
                // Create the MenuItems of the Menu
                MenuCreator.Create(application,
                                  panel,
                                  ribbonTabName);

                //ContextualHelp for help page of Dll- Documentation
                ContextualHelp ctxHelp = new ContextualHelp(ContextualHelpType.Url, EHelpWeb.GetHelpURL());

                // Configure main menua
                PushButtonData menuItemPrincipalPushButtonData = new PushButtonData(typeof(cShowSupportMenu).FullName,
                                                    Ac.Mui.Localization.GetString("cShowSupportMenu"),
                                                    panelPath,
                                                    typeof(cShowSupportMenu).FullName);

                menuItemPrincipalPushButtonData.LongDescription = Ac.Mui.Localization.GetString("cShowSupportMenu");
                // Help is set on the button data here and set again on the PushButton returned by
                // AddItem.
                menuItemPrincipalPushButtonData.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url, EHelpWeb.GetHelpURL()));
                CurrentComponent.SetBitmapForPushData(menuItemPrincipalPushButtonData, Properties.Resources.Floor_Support_32x32);

                (panel.CreatedPanel.AddItem(menuItemPrincipalPushButtonData) as PushButton).SetContextualHelp(ctxHelp);

                // Añadir separador
                panel.CreatedPanel.AddSeparator();

                // Configure main menu for Modeless Option of this new Add-In
                PushButtonData menuItemModelessPushButtonData = new PushButtonData(typeof(cShowModelessMenu).FullName,
                                                    Ac.Mui.Localization.GetString("cShowModelessMenuShort"),
                                                    panelPath,
                                                    typeof(cShowModelessMenu).FullName);

                menuItemModelessPushButtonData.LongDescription = Ac.Mui.Localization.GetString("cShowModelessMenu");
                menuItemModelessPushButtonData.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url, EHelpWeb.GetHelpURL()));
                // This is the only bitmap call that receives updateAvailable. The other buttons go
                // through SetBitmapForPushData without it.
                CurrentComponent.SetBitmapForMainPushData(menuItemModelessPushButtonData, Properties.Resources.FloorPanelLayout_32x32, updateAvailable);

                (panel.CreatedPanel.AddItem(menuItemModelessPushButtonData) as PushButton).SetContextualHelp(ctxHelp);

                // Añadir separador
                panel.CreatedPanel.AddSeparator();

                // Configure main menu for CreatePanels
                PushButtonData menuItemCreatePanelPushButtonData = new PushButtonData(typeof(cShowCreatePanelMenu).FullName,
                                                    Ac.Mui.Localization.GetString("cShowCreatePanelMenuShort"),
                                                    panelPath,
                                                    typeof(cShowCreatePanelMenu).FullName);

                menuItemCreatePanelPushButtonData.LongDescription = Ac.Mui.Localization.GetString("cShowCreatePanelMenu");
                menuItemCreatePanelPushButtonData.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url, EHelpWeb.GetHelpURL()));
                CurrentComponent.SetBitmapForPushData(menuItemCreatePanelPushButtonData, Properties.Resources.Create_Panels_32x32);

                (panel.CreatedPanel.AddItem(menuItemCreatePanelPushButtonData) as PushButton).SetContextualHelp(ctxHelp);

                // Añadir separador
                panel.CreatedPanel.AddSeparator();

                // Button names are the commands' full type names, and the loop at the end matches
                // items on this Name.
                PushButtonData menuItemCreatePanelByRoomPushButtonData = new PushButtonData(typeof(cShowCreatePanelByRoomMenu).FullName,
                                                    Ac.Mui.Localization.GetString("cShowCreatePanelByRoomMenuShort"),
                                                    panelPath,
                                                    typeof(cShowCreatePanelByRoomMenu).FullName);

                menuItemCreatePanelByRoomPushButtonData.LongDescription = Ac.Mui.Localization.GetString("cShowCreatePanelByRoomMenu");
                menuItemCreatePanelByRoomPushButtonData.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url, EHelpWeb.GetHelpURL()));
                CurrentComponent.SetBitmapForPushData(menuItemCreatePanelByRoomPushButtonData, Properties.Resources.CreatePanelsByRoom32x32);

                (panel.CreatedPanel.AddItem(menuItemCreatePanelByRoomPushButtonData) as PushButton).SetContextualHelp(ctxHelp); // Añadir separador
                panel.CreatedPanel.AddSeparator();

                // Configure tools stack (path configuration and update references query) for this new Add-In
                panel.CreatedPanel.AddSlideOut();
                // The Command wrappers below are converted to PushButtonData by
                // GetDataFromCreatedMenuItem before they are stacked.
                Command menuItemConfigurePath = new Command(typeof(cPathConfiguration).FullName,
                    Ac.Mui.Localization.GetString("cPathConfiguration"),
                    panelPath,
                    typeof(cPathConfiguration).FullName);

                // Unlike the path command, About and the update command carry a bitmap.
                // GetDataFromCreatedMenuItem converts it when the Command has no created button.
                Command menuItemAbout = new Command(typeof(About).FullName,
                    Ac.Mui.Localization.GetString("commandAbout"),
                    panelPath,
                    typeof(About).FullName,
                    Properties.Resources.icon_16x16_about1);

                // The caption comes from VersionCheck, built from the package's component count
                // and display name, rather than from localization.
                Command menuItemUpdateReferences = new Command(typeof(CommandUpdate).FullName,
                    VersionCheck.GetUpdateFunctionName(CurrentPackage.Package.Components.Count, CurrentPackage.Package.DisplayName),
                    panelPath,
                    typeof(CommandUpdate).FullName,
                    Properties.Resources.RecommendedUpdate);

                // This item reuses the About caption and class under a fixed id. It is not passed
                // to AddStackedItems here, and the loop below hides any item carrying that id.
                Command menuItemUpdateReferences2 = new Command("1D6BCB1C-3CC9-4A4D-908C-B00AA9B18225",
                    Ac.Mui.Localization.GetString("commandAbout"),
                    panelPath,
                    typeof(About).FullName);

                // Because this call follows AddSlideOut, the three entries (path configuration,
                // About, update) are stacked in that order in the panel's slide-out area.
                panel.CreatedPanel.AddStackedItems(GetDataFromCreatedMenuItem(menuItemConfigurePath), GetDataFromCreatedMenuItem(menuItemAbout), GetDataFromCreatedMenuItem(menuItemUpdateReferences));

                IList<RibbonItem> lst = panel.CreatedPanel.GetItems();

                // A null list and null items are skipped. The update command is hidden only when
                // updateAvailable is false.
                if (lst != null)
                {
                    foreach (RibbonItem item in lst)
                    {
                        if (item != null && item.Name == "1D6BCB1C-3CC9-4A4D-908C-B00AA9B18225")
                        {
                            item.Visible = false;
                        }
                        if (!updateAvailable && item != null &&  item.Name == typeof(CommandUpdate).FullName)
                        {
                            item.Visible = false;
                        }
                    }
                }
            }
            catch{/* ERROR MENU */}
        }

        /// <summary>
        /// Copies the name, text, assembly path and class name from the Command into new
        /// PushButtonData. A null tooltip becomes an empty string.
        /// </summary>
        private static PushButtonData GetDataFromCreatedMenuItem(Command menuItemInsertElements)
        {
            PushButtonData menuPushData = new PushButtonData(menuItemInsertElements.Name, menuItemInsertElements.Text, menuItemInsertElements.AssemblyPath, menuItemInsertElements.ClassName);
            menuPushData.ToolTip = menuItemInsertElements.ToolTip ?? string.Empty;

            // If the Command already has a created button, its images and long description are
            // copied. Otherwise the Command's own bitmaps are converted to image sources.
            if (menuItemInsertElements.CreatedButton != null)
            {
                menuPushData.Image = menuItemInsertElements.CreatedButton.Image;
                menuPushData.LargeImage = menuItemInsertElements.CreatedButton.LargeImage;
                menuPushData.ToolTipImage = menuItemInsertElements.CreatedButton.ToolTipImage;
                menuPushData.LongDescription = menuItemInsertElements.CreatedButton.LongDescription;
            }
            else
            {
                // Both the small and the large image are built from LargeImage, so the two icons
                // come from the same bitmap.
                menuPushData.Image = AlvoNo.Utilities.ImageUtils.BitmapToImageSource(menuItemInsertElements.LargeImage);
                menuPushData.LargeImage = AlvoNo.Utilities.ImageUtils.BitmapToImageSource(menuItemInsertElements.LargeImage);
                menuPushData.ToolTipImage = AlvoNo.Utilities.ImageUtils.BitmapToImageSource(menuItemInsertElements.ToolTipImage);
                menuPushData.LongDescription = menuItemInsertElements.LongDescription;
            }

            // Each stacked entry gets the same URL help as the panel buttons.
            menuPushData.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url, EHelpWeb.GetHelpURL()));

            return menuPushData;
        }
    }
}
