using AlvoNo.ElementExtentions;
using AlvoNo.FloorPanelLayout.ModelessMenu;
using AlvoNo.FloorPanelLayout.ModelessMenu.Commands;
using AlvoNo.FloorPanelLayout.Split;
using AlvoNo.FloorPanelLayout.Split.Enums;
using AlvoNo.FloorPanelLayout.Split.SupportSplit;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Enums;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;
using AlvoNo.Licensing;
using AlvoNo.SplitExtentions.Enums;
using AlvoNo.SplitExtentions.Models;
using AlvoNo.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlvoNo.FloorPanelLayout.Core
{
    /// <summary>
    /// The engine every command of this add-in runs through: the licence gate, then the session
    /// set-up, then the worker of the command's action.
    /// </summary>
    public class Core
    {
        public Result Result;
        public UIApplication uiApp = null;
        public string message = null;
        public ElementSet elements = null;

        public string action = null;
        public string actionParam = null;
        public string TransactionName;

        public void Start()
        {
            // The licence-protected launcher decides whether StartProtected runs at all.
            Licenses.LaunchProtectedTool(StartProtected);
        }

        public void StartProtected()
        {
            Ac.Mui.Utils.Culture.ResetCurrentCultureToOriginal();
            Ac.Mui.Localization.Language = ConfigAppDomain.GetDesiredLanguage("en");
            Ac.Mui.Utils.Culture.SetEnglishDecimalNumberFormat();

            ConfigAppDomain.InitAppDomain(Ac.Mui.Localization.Language, Properties.Resources.ApplicationData_ProductF18, Properties.Resources.ApplicationData_SubProductF18, Commands.EHelpWeb.GetHelpURL(), CurrentComponent.Component.DisplayName);
            ConfigAppDomain.SetComponentName(CurrentComponent.Component.Definition.Name);

            // An action that matches no case reports failure to the host.
            this.Result = Result.Failed;
            if (AlvoNo.Revit.Extentions.Utilities.GlobalErrorHandler.HaveGlobalErrors())
                return;

            // The component's installed library, where the layout line families are loaded from.
            ConfigAppDomain.SetComponentLibaryPath(AlvoNo.Revit.Extentions.Utilities.LibraryUtilities.GetInstalledLibraryLocation(CurrentComponent.InstalledComponent?.LibraryLocation));

            // By room: the floor placement rules are Smart Floors' dialog, which opens its own
            // transaction (Revit starts no transaction inside another).
            if (this.action == "cFloorPlacementConfiguration")
            {
                this.Result = AlvoNo.Revit.SmartFloors.Core.Core.InvokeFloorPlacementConfiguration(uiApp, ref message, elements);
                return;
            }

            // Every job runs in one transaction named after the command: it is committed when the
            // job succeeds and rolled back otherwise (cancelled picks, failures, exceptions).
            var docH = new DocumentContainer(uiApp, false, true);
            docH.StartTransaction(string.IsNullOrEmpty(TransactionName) ? action : TransactionName);
            try
            {
                switch (this.action)
                {
                    case "cAddOneFloorSupport":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).AddOne(SupportType.Boundary));
                        break;
                    case "cAddTwoFloorSupports":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).Add(CreationMethod.AddTwo, SupportType.Boundary));
                        break;
                    case "cAddFloorSupports":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).Add(CreationMethod.AddMany, SupportType.Boundary));
                        break;
                    case "cAddInnerFloorSupport":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).AddInnerSupports());
                        break;
                    case "cAddInnerJoinedFloorSupports":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).AddTwoJoinedInnerSupport());
                        break;
                    case "cUpdateFloorSupports":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).Update());
                        break;
                    case "cShowSelectedFloorSupports":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).ShowSelected());
                        break;
                    case "cDeleteSelectedFloorSupports":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).DeleteSelected());
                        break;
                    case "cDeleteAllFloorSupports":
                        this.Result = ToResult(new SupportManager(docH.UiDoc).DeleteAll());
                        break;

                    // Palettes: each opens its modeless window, whose items run their commands later.
                    case "cShowModelessMenu":
                    case "cShowSupportMenu":
                    case "cShowCreatePanelMenu":
                    case "cShowCreatePanelByRoomMenu":
                        ShowPalette(this.action);
                        this.Result = Result.Succeeded;
                        break;

                    // Settings windows.
                    case "cShowMainSplitSettings":
                        new FloorSplitManager(docH).ShowMainSplitSettings();
                        this.Result = Result.Succeeded;
                        break;
                    case "cShowPanelSplitSettings":
                        new FloorSplitManager(docH).ShowPanelSplitSettings();
                        this.Result = Result.Succeeded;
                        break;
                    case "cShowPanelSettings":
                        this.Result = ToResult(new FloorSplitManager(docH).ShowPanelSettings());
                        break;

                    // The library paths (where hole families and layout line families are read).
                    case "cPathConfiguration":
                        this.Result = ToResult(AlvoNo.CommonControls.Services.ConfigurePathsController.Create()
                            .SetInitialPersonalPath(AlvoNo.FloorPanelLayout.Common.HelperUtils.GetActiveLocation(docH))
                            .ShowDialog(Ac.Mui.Localization.GetString("cPathConfiguration")));
                        break;

                    // Split slabs into regions and panels (precast panels running lengthwise between
                    // supports); by segments, regions are also cut at the inner supports.
                    case "cSplit":
                        this.Result = ToResult(SplitManager(docH).Split(SplitType.Length, new LayoutSplitOptions()));
                        break;
                    case "cSplitBySegments":
                        this.Result = ToResult(SplitManager(docH).Split(SplitType.Length, new LayoutSplitOptions { SplitBySegments = true }));
                        break;
                    case "cSplitSide":
                        this.Result = ToResult(SplitManager(docH).SplitByFace(SplitType.Length, new LayoutSplitOptions()));
                        break;
                    case "cSplitFaceBySegments":
                        this.Result = ToResult(SplitManager(docH).SplitByFace(SplitType.Length, new LayoutSplitOptions { SplitBySegments = true }));
                        break;

                    // Re-split after changes, by the settings each side was split with.
                    case "cUpdateSplitFloorBySegments":
                        this.Result = ToResult(SplitManager(docH).UpdateSplitFloor(SplitType.Length, new LayoutSplitOptions { SplitBySegments = true }));
                        break;
                    case "cUpdateSplitFloorFaceBySegments":
                        this.Result = ToResult(SplitManager(docH).UpdateSplitFloorByFace(SplitType.Length, false, false, false, true));
                        break;
                    case "cUpdateSplitFloorFaceWithLastSettings":
                        this.Result = ToResult(SplitManager(docH).UpdateSplitFloorByFace(SplitType.Length, false, false, true, true));
                        break;
                    case "cModifySidePanelsLayout":
                        this.Result = ToResult(SplitManager(docH).ModifySidePanelsLayout());
                        break;
                    case "cModifyPanelLayout":
                        this.Result = ToResult(SplitManager(docH).ModifyPanelLayoutByCreatedPanel());
                        break;
                    case "cUpdateSideCreatedPanels":
                        this.Result = ToResult(SplitManager(docH).UpdateSplitFloorByCreatedPanel(SplitType.Length, false, false, false));
                        break;
                    case "cUpdateSideCreatedPanelsForWholeFloor":
                        this.Result = ToResult(SplitManager(docH).UpdateSplitFloorByCreatedPanel(SplitType.Length, false, false, true));
                        break;

                    // Split one panel.
                    case "cSplitPanelToPanels":
                    case "cSplitPanelByMaximalSpacing":
                        this.Result = ToResult(SplitManager(docH).SplitPanelToPanels(SplitBy.MaximalSpacing));
                        break;
                    case "cSplitPanelByMiddle":
                        this.Result = ToResult(SplitManager(docH).SplitPanelToPanels(SplitBy.Middle));
                        break;
                    case "cSplitPanelByArrayFromMiddle":
                        this.Result = ToResult(SplitManager(docH).SplitPanelToPanels(SplitBy.ArrayFromMiddle));
                        break;
                    case "cSplitPanelByMiddleAndArray":
                        this.Result = ToResult(SplitManager(docH).SplitPanelToPanels(SplitBy.MiddleAndArray));
                        break;
                    case "cSplitPanelFromBothEnds":
                        this.Result = ToResult(SplitManager(docH).SplitPanelToPanels(SplitBy.FromBothEnds));
                        break;
                    case "cSplitPanelByFirstToSecond":
                        this.Result = ToResult(SplitManager(docH).SplitPanelBySelected());
                        break;
                    case "cSplitPanelByFirstToSecondWithOffset":
                        this.Result = ToResult(SplitManager(docH).SplitPanelBySelectedWithOffset());
                        break;

                    // Align and join.
                    case "cAllignSplitsByTwo":
                        this.Result = ToResult(SplitManager(docH).AllignSplits(AllignType.Centers, new LayoutSplitOptions()));
                        break;
                    case "cAllignSplitByOne":
                        this.Result = ToResult(SplitManager(docH).AllignSplits(AllignType.ByOne, new LayoutSplitOptions()));
                        break;
                    case "cAllignOneByOne":
                        this.Result = ToResult(SplitManager(docH).AllignSplits(AllignType.OneByOne, new LayoutSplitOptions()));
                        break;
                    case "cJoinPanels":
                        this.Result = ToResult(SplitManager(docH).JoinLayoutPanels());
                        break;
                    case "cJoinSplitedPanels":
                        this.Result = ToResult(SplitManager(docH).JoinSplittedPanels());
                        break;

                    // Delete layouts.
                    case "cDeleteLayoutFromRegion":
                        this.Result = ToResult(SplitManager(docH).DeleteLayoutFromRegion());
                        break;
                    case "cDeleteLayoutFromSide":
                        this.Result = ToResult(SplitManager(docH).DeleteLayoutFromSide());
                        break;
                    case "cDeleteLayoutFromFloor":
                        this.Result = ToResult(SplitManager(docH).DeleteLayoutFromFloor());
                        break;

                    // Panel floors and holes.
                    case "cCreateAllSidePanels":
                        this.Result = ToResult(SplitManager(docH).FloorCreator.CreateFloorFromPanel(CreateForType.SidePanel));
                        break;
                    case "cCreateAllFloorPanels":
                        this.Result = ToResult(SplitManager(docH).FloorCreator.CreateFloorFromPanel(CreateForType.AllPanels));
                        break;
                    case "cDeleteAllSidePanels":
                        this.Result = ToResult(SplitManager(docH).FloorCreator.DeleteFloor(CreateForType.SidePanel));
                        break;
                    case "cDeleteAllFloorPanels":
                        this.Result = ToResult(SplitManager(docH).FloorCreator.DeleteFloor(CreateForType.AllPanels));
                        break;
                    case "cModifySideCreatedPanels":
                        this.Result = ToResult(SplitManager(docH).FloorCreator.ModifyCreatedPanels());
                        break;
                    case "cInserHoles":
                        this.Result = ToResult(SplitManager(docH).FloorCreator.InsertHole());
                        break;

                    // By room: the workers are Smart Floors' (the room and floor browsers, gravity points).
                    case "cPlaceFloor":
                        this.Result = AlvoNo.Revit.SmartFloors.Core.Core.PlacedFloorsModeless(uiApp);
                        break;
                    case "cModifyPlacedFloors":
                        this.Result = AlvoNo.Revit.SmartFloors.Core.Core.ModifyPlacedFloors(uiApp);
                        break;
                    case "cInsertGravityPoints":
                        this.Result = AlvoNo.Revit.SmartFloors.Core.Core.InsertGravityPoints(uiApp);
                        break;
                    case "cInsertOneGravityPoint":
                        this.Result = AlvoNo.Revit.SmartFloors.Core.Core.InsertOneGravityPoint(uiApp);
                        break;
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                this.Result = Result.Cancelled;
            }
            catch (System.Exception e)
            {
                message = e.Message;
                this.Result = Result.Failed;
            }
            finally
            {
                if (this.Result == Result.Succeeded)
                    docH.CommitTransaction(false, false);
                else
                    docH.RollBackTransaction();
            }
        }

        // The layout jobs' manager; the layout line styles exist before any layout is drawn.
        private static FloorSplitManager SplitManager(DocumentContainer docH)
        {
            FloorSplitManager.CreateLineStylesForDesigner(docH);
            return new FloorSplitManager(docH);
        }

        // The palettes are WPF windows: they are opened here, apart from the dispatch, so that
        // only this method needs the window types.
        private void ShowPalette(string paletteAction)
        {
            var provider = new ModelessMenuCommandProvider();
            switch (paletteAction)
            {
                case "cShowModelessMenu":
                    new ModelessMenuManager().ShowModelessMenu(uiApp, provider.GetCommandProvider(), Ac.Mui.Localization.GetString("menuTittleSplitFloors"));
                    break;
                case "cShowSupportMenu":
                    new SupportModelessMenuManager().ShowModelessMenu(uiApp, provider.GetSupportCommandProvider(), Ac.Mui.Localization.GetString("menuTittleSupport"));
                    break;
                case "cShowCreatePanelMenu":
                    new CreatePanelModelessMenuManager().ShowModelessMenu(uiApp, provider.GetCreatePanelCommandProvider(), Ac.Mui.Localization.GetString("menuTittleCreatePanel"));
                    break;
                case "cShowCreatePanelByRoomMenu":
                    new ModelessPlaceByRoomMenuManager().ShowModelessMenu(uiApp, provider.GetPlaceByRoomCommandsProvider(), Ac.Mui.Localization.GetString("cShowCreatePanelByRoomMenu"));
                    break;
            }
        }

        // A worker reports true when it changed the model and false when the user cancelled.
        private static Result ToResult(bool done) => done ? Result.Succeeded : Result.Cancelled;
    }
}
