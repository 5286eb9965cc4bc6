/*
 * Runs the floor panel layout commands: each command gets its target from a selection (a floor, a
 * face, one or two layout curves, or already created panels), builds a HostSplitM for the host
 * floor, and runs one split, join, align, modify or delete step on it. Most commands then
 * reconnect model lines, store the host info through HostInfoPersistance, and, when a main panel
 * has RecreatePanels set, have FloorCreator rebuild floor elements, showing any error text in a
 * warning box. The document container, both persistence schemas and the settings repository are
 * built once in the constructor and shared by every command. Exceptions are caught inside each
 * command, which then returns false. Static helpers at the end prepare layout line styles and load
 * the layout curve families into static LayoutCurve fields.
 */
using Ac.Mui;
using Localization = Ac.Mui.Localization;
using Autodesk.Revit.DB;
using AlvoNo.DataAnalytics.GoogleAnalytics;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using AlvoNo.Common.DTO;
using AlvoNo.Common.ValueProviders.Interfaces;
using AlvoNo.ElementExtentions;
using AlvoNo.GeometryAnalyzer.Models;
using AlvoNo.GeometryAnalyzer.HostModel;
using AlvoNo.ElementUtils;
using AlvoNo.Geometry;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.SplitExtentions.Models;
using AlvoNo.SplitExtentions.Persistance;
using AlvoNo.SplitExtentions.Persistance.Providers;
using AlvoNo.SplitExtentions.Persistance.Providers.FloorHost;
using AlvoNo.SplitExtentions.Persistance.Schemas;
using AlvoNo.SplitExtentions.Selection;
using AlvoNo.SplitExtentions.Utilities;
using AlvoNo.SplitExtentions.View;
using AlvoNo.SplitExtentions.View.ProfileSplitSettings;
using AlvoNo.Utilities;
using AlvoNo.Utilities.AppDomainUtils;
using AlvoNo.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using AlvoNo.FloorPanelLayout.Common;
using AlvoNo.FloorPanelLayout.ModelessMenu.Commands;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance.Schemas;
using AlvoNo.FloorPanelLayout.View.Panel;
using AlvoNo.Revit.Extentions;
using AlvoNo.SplitExtentions.Enums;
using AlvoNo.FloorPanelLayout.Helpers;
using AlvoNo.SplitExtentions.Selection.SelectionFilters;
using System.Windows.Controls;
using System.Windows.Forms;
using AlvoNo.DataAnalytics;
using AlvoNo.FloorPanelLayout.Split.SupportSplit;
using MessageBox = AlvoNo.Revit.Extentions.Utilities.MessageBoxUtilities;

namespace AlvoNo.FloorPanelLayout.Split
{
    /// <summary>
    /// One instance serves one document container; every command reads the schemas and settings
    /// repository set up in the constructor, so a manager made for one document should not be
    /// reused for another.
    /// </summary>
    internal class FloorSplitManager
    {
        #region Variables

        /// <summary>
        /// Backing field for DocH; it is assigned only in the constructor, and the private setter
        /// of DocH is the only other way to change it.
        /// </summary>
        private DocumentContainer _docH;
        /// <summary>
        /// Exposed read-only to callers; inside the class it is passed to
        /// HelperUtils.GetConfigPathsSettings before FloorCreator rebuilds panels.
        /// </summary>
        public DocumentContainer DocH
        {
            get { return _docH; }
            private set { _docH = value; }
        }

        /// <summary>
        /// Schema for layout curves, passed to curve selection, HostSplitM.Create and every
        /// SaveInfo call; the same instance is handed to FloorCreator in the constructor, so
        /// assigning a new one later leaves FloorCreator with the old schema.
        /// </summary>
        public LayoutCurvePersistanceSchema CurvePersistanceSchema { get; set; }
        /// <summary>
        /// Describes where host layout info is kept; GetAll reads all HostInfo records through it
        /// and each HostSplitM is created with it, so its identity values must stay the same
        /// between runs for earlier records to be found.
        /// </summary>
        public HostInfoPersistanceSchema HostInfoPersistance { get; set; }
        /// <summary>
        /// Created with the same two schema objects as this manager; it builds floor elements for
        /// main panels or whole host sides after a layout change.
        /// </summary>
        public FloorCreatorManager FloorCreator { get; set; }

        /// <summary>
        /// Gives the settings providers (main, panel and offset split) and Open, which returns the
        /// current HostLayoutSplitSettings; built once per manager from the document container.
        /// </summary>
        private HostLayoutSplitSettings _splitSettingsRepository;
        /// <summary>
        /// Public static and writable, so any code can change this identifier for all managers at
        /// once; nothing in this class reads it.
        /// </summary>
        public static string ModelessDomainName = "79F2DC21-6B15-4879-B50D-1EAA293A7C05";

        #endregion

        /// <summary>
        /// Order matters here: both schemas are built before FloorCreator, because
        /// FloorCreatorManager receives them as arguments and would otherwise get nulls.
        /// </summary>
        internal FloorSplitManager(DocumentContainer docH)
        {
            _docH = docH;
            CurvePersistanceSchema = LayoutCurvePersistanceSchema.CreatePanelingLayoutCurveDataSchema();
            // The GUID, schema name and field name are fixed literals, so every manager instance
            // builds the same schema identity for SaveInfo and GetAll.
            HostInfoPersistance = new HostInfoPersistanceSchema
            {
                SchemaGuid = new Guid("F3E2A689-E40C-4D19-B0EC-1411F343E249"),
                SchemaName = "Tools4Revit_FloorLayoutInfo",
                Documentation = "Schema for Floor Layout Information.",
                FieldName = "FloorLayoutInfo"
            };

            // Provide returns the repository that later calls to Open and to the individual
            // settings providers go through.
            _splitSettingsRepository = new FloorSplitSettingFactory(_docH).Provide();
            FloorCreator = new FloorCreatorManager(_docH, CurvePersistanceSchema, HostInfoPersistance);
        }

        /// <summary>
        /// Opens the main (region) split settings dialog with floor-specific options forced on or
        /// off each time, whatever values are stored. The dialog result is ignored; any saving of
        /// changed settings is left to the window and the provider it receives.
        /// </summary>
        internal void ShowMainSplitSettings()
        {
            // Settings come fresh from the provider on every call, so the overrides below apply
            // only to this object and are reapplied each time.
            MainLayoutSplitSettings mainLayoverSplitSettings = _splitSettingsRepository.MainSplitSettingsProvider.Provide();

            // Profile split group and both ridge splits are turned off, and the extra
            // split-by-segments option is shown, before the window reads these flags.
            mainLayoverSplitSettings.IsVisableGroupBoxSplitByProfile = false;
            mainLayoverSplitSettings.SplitByBottomRidges = false;
            mainLayoverSplitSettings.SplitByTopRidges = false;
            mainLayoverSplitSettings.IsVisibleSplitBySegmentsAdditionally = true;

            // Lets the user reach the panel split settings from this dialog; the panel window then
            // uses the title and concrete cantilever visibility set just below.
            mainLayoverSplitSettings.IsVisibleButtonOpenPanelSplitSettings = true;
            mainLayoverSplitSettings.WindowTitle =
                Localization.GetString("cShowMainSplitSettings", "Region Layout Settings");
            mainLayoverSplitSettings.PanelWindowTitle =
                Localization.GetString("cShowPanelSplitSettings", "Floor Side/Panel Split Settings");
            mainLayoverSplitSettings.PanelWindowIsVisibleConcreteCantilever = true;

            // The object initializer runs after construction, so window and door split options are
            // hidden on the window's VisibilitySettings before ShowDialog displays it.
            ProfileSplitSettingWindow profileWindow = new ProfileSplitSettingWindow(
                _docH,
                mainLayoverSplitSettings,
                PanelWindowVisibility.CreateDefaultPanelWindowVisibilityForFloorSplit(),
                _splitSettingsRepository.PanelSplitSettingsProvider,
                false
                )
            { VisibilitySettings = { SplitByWindowVisible = false, SplitByDoorVisible = false } };
            // Modal: the command does not continue until the window closes.
            profileWindow.ShowDialog();
        }

        /// <summary>
        /// Opens only the side/panel split settings, with a localized title and the floor default
        /// visibility set.
        /// </summary>
        internal void ShowPanelSplitSettings()
        {
            PanelLayoutSplitSettings panelSettings = _splitSettingsRepository.PanelSplitSettingsProvider.Provide();
            panelSettings.WindowTitle =
                Localization.GetString("cShowPanelSplitSettings", "Floor Side/Panel Split Settings");

            PanelSplitSettingWindow sideSplitWindow = new PanelSplitSettingWindow(_docH,
                panelSettings, PanelWindowVisibility.CreateDefaultPanelWindowVisibilityForFloorSplit(), false);

            // Tracking is attached before ShowDialog so it is already in place while the modal
            // window is open.
            Ga4TrackerHelper.AttachGATrakcingToWindow(sideSplitWindow, false);

            sideSplitWindow.ShowDialog();
        }

        /// <summary>
        /// Splits whole floors: the user selects one or more floors (or an existing selection is
        /// used), and every side of each floor is split with the current repository settings.
        /// Returns true when at least one floor was obtained and the loop finished without an
        /// exception.
        /// </summary>
        internal bool Split(SplitType splitType, LayoutSplitOptions splitOptions)
        {
            bool result = false;
            try
            {
                // Settings are read once and reused for every selected floor; the layout layer
                // from the main settings decides which layer the floor selection works on.
                HostLayoutSplitSettings repositorySettings = _splitSettingsRepository.Open();

                // Goes through the local wrapper, so inner support curves are already added to
                // each HostSplitM before any split runs; no host preprocessor is passed here,
                // unlike UpdateSplitFloor.
                List<HostSplitM> floorMs = GetOrPromptToSelectFloor(_docH, HostInfoPersistance, CurvePersistanceSchema,
                    repositorySettings.MainSplit.LayoutLayer, null);

                if (!floorMs.IsNullOrEmptyIList())
                {
                    for (int i = 0; i < floorMs.Count; i++)
                    {
                        // Face vectors are recalculated from the supports before SplitSides, so
                        // the split works on the updated vectors rather than the ones computed
                        // when the model was built.
                        HostModelUtils.RecalculateFaceVectorsBySupports(floorMs[i].HostModel);
                        floorMs[i].SplitSides(repositorySettings, splitType, splitOptions);

                        // The view is refreshed between floors only when several are processed; a
                        // single floor skips the extra redraw.
                        if (floorMs.Count > 1)
                        {
                            _docH.RefreshActiveView();
                        }

                        // Lines are joined across all sides after the split and before SaveInfo,
                        // so the stored info reflects the joined lines.
                        floorMs[i].ConnectSameModelLinesToOneBetweenAllSides();

                        // Stored per host element UniqueId and layer; a failure here on the second
                        // floor leaves the first floor's saved info in place but returns false.
                        floorMs[i].HostInfoPersistance.SaveInfo(_docH.Doc, floorMs[i].HostModel.HostElement.UniqueId,
                            floorMs[i].HostModel.Layer, CurvePersistanceSchema);
                    }

                    // Reached only when the list is non-empty and every floor went through without
                    // throwing.
                    result = true;
                }
            }
            catch
            {
            }

            // Any exception inside the try ends up here with result still false.
            return result;
        }

        /// <summary>
        /// Splits only the floor side the user picks by clicking a face. Returns true once that
        /// side is split, its lines connected and the host info saved; false on cancelled
        /// selection, a non-floor element, a missing face or any exception.
        /// </summary>
        internal bool SplitByFace(SplitType splitType, LayoutSplitOptions splitOptions)
        {
            try
            {
                HostLayoutSplitSettings repositorySettings = _splitSettingsRepository.Open();

                // The filter limits picking to floor faces on the configured layout layer,
                // searching all documents held by the container.
                ISelectionFilter floorsOnly =
                    new FloorFaceSelectionFilter(_docH.AllDocuments, repositorySettings.MainSplit.LayoutLayer);
                // PointOnElement gives a reference to the clicked face rather than the whole
                // element, which GetFaceAndFloorByReference needs.
                Reference selectedSingleSiteFaceReference = SelectionUtils.PromptUserToSelectAndGetReference(
                    _docH.UiApp, ObjectType.PointOnElement, floorsOnly,
                    Localization.GetString("messageSelectFloorFace", "Select floor face"));
                if (selectedSingleSiteFaceReference != null)
                {
                    // Both are filled by GetFaceAndFloorByReference through ref; the transform is
                    // kept so geometry from another document can be placed in this one.
                    Transform hostTransform = null;
                    HostObject walElement = null;
                    var face = FloorUtils.GetFaceAndFloorByReference(_docH.AllDocuments, selectedSingleSiteFaceReference,
                        repositorySettings.MainSplit.LayoutLayer, ref walElement, ref hostTransform);

                    // The category id is compared with OST_Floors through IntOrLong so the test
                    // works whether the id is stored as int or long.
                    if (walElement != null && walElement.Category != null &&
                        walElement.Category.Id.IntOrLong() == (long)BuiltInCategory.OST_Floors && face != null)
                    {
                        // Packs the face, its reference, the host and the transform so
                        // HostSplitM.Create knows which face was selected.
                        FaceInfo fi = new FaceInfo(face, selectedSingleSiteFaceReference, walElement,
                            hostTransform);

                        // Always built on the Shell layer here, even though the face filter used
                        // the layer from the settings.
                        HostSplitM wallM = HostSplitM.Create(_docH, walElement as Floor, fi,
                            HostInfoPersistance, CurvePersistanceSchema, hostTransform,
                            LayerType.Shell);

                        // Inner support curves are attached before SplitSides so they take part in
                        // the split.
                        AssignInnerSplitLinesByInnerSupports(wallM);

                        if (wallM != null)
                        {
                            // Settings are opened again rather than reusing repositorySettings
                            // from above.
                            wallM.SplitSides(_splitSettingsRepository.Open(), splitType, splitOptions);

                            // Only the side that matches the clicked face has its model lines
                            // connected, not all sides.
                            HostSide side = wallM.HostInfoPersistance.FindHostSide(wallM.HostModel.SelectedFace);
                            wallM.ConnectSameModelLinesToOneBetweenAllSides(side);

                            wallM.HostInfoPersistance.SaveInfo(_docH.Doc,
                                wallM.HostModel.HostElement.UniqueId, wallM.HostModel.Layer, CurvePersistanceSchema);

                            return true;
                        }
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Splits one panel into several panels. The two chosen layout curves must belong to the
        /// same panel; after the split, floors are rebuilt for every main panel of that side when
        /// any of them is marked RecreatePanels.
        /// </summary>
        internal bool SplitPanelToPanels(SplitBy splitType, LayoutSplitOptions splitOptions = null)
        {
            bool result = false;
            try
            {
                HostLayoutSplitSettings splitSettings = _splitSettingsRepository.Open();

                LayoutCurve layoutCurve = null;
                LayoutCurve splitLayoutCurve1 = null;

                // Returns false at once when the user cancels or the two curves do not come from
                // one panel.
                if (!LayoutCurveSelectionManager.GetOrSelectTwoLayoutCurvesFromSamePanel(_docH.ActiveUiDocument, CurvePersistanceSchema, ref layoutCurve, ref splitLayoutCurve1))
                {
                    return result;
                }

                if (splitSettings != null && layoutCurve != null && splitLayoutCurve1 != null)
                {
                    Transform hostTransform = null;
                    Floor host = _docH.GetElement(layoutCurve.HostGuid, ref hostTransform) as Floor;

                    if (host != null)
                    {
                        HostSplitM floorM = HostSplitM.Create(_docH, host, null, HostInfoPersistance, CurvePersistanceSchema, hostTransform, LayerType.Shell);

                        AssignInnerSplitLinesByInnerSupports(floorM);

                        FloorSupportInfo splitLineInfo = PersistanceSchema.GetInfoFromElement(host);

                        if (floorM != null)
                        {
                            // The panel is the first GUID both curves share; for example curve A
                            // with ["p1","p2"] and curve B with ["p2","p3"] gives "p2". With no
                            // shared GUID, Find returns null.
                            string panelGuid = layoutCurve.SidePanelGuids.Find(x => splitLayoutCurve1.SidePanelGuids.Any(y => y == x));
                            SidePanel panel = floorM.HostInfoPersistance.FindPanel(panelGuid);

                            if (panel != null)
                            {
                                // The host side is found before the split, and its MainPanels list
                                // is read afterwards to decide whether floors need rebuilding.
                                HostSide hostSide = floorM.HostInfoPersistance.HostSides.Find(x => x.Guid == panel.HostSideGUID);

                                if (floorM.SplitPanelToPanels(splitSettings, panel, splitType, splitOptions))
                                {
                                    // Rebuilding runs only if at least one main panel asks for it;
                                    // then every main panel of the side is rebuilt, not only the
                                    // flagged ones.
                                    if (hostSide.MainPanels.Any(mp => mp.RecreatePanels))
                                    {
                                        ConfigPaths pathSettings = HelperUtils.GetConfigPathsSettings(DocH);
                                        string error = string.Empty;
                                        // All main panels write into one error string passed by
                                        // ref, so a single warning is shown after the whole loop;
                                        // the repository settings are passed, not each panel's
                                        // AppliedSettings.
                                        hostSide.MainPanels.ForEach(mp => FloorCreator.CreateFloorForMainPanel(floorM, hostSide, mp, splitSettings, pathSettings, splitLineInfo, ref error));

                                        if (!string.IsNullOrEmpty(error))
                                        {
                                            MessageBox.ShowMessage1(error, MessageBoxIcon.Warning);
                                            // Returns false even though the split itself was
                                            // already applied to the model.
                                            return false;
                                        }
                                    }

                                    result = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Shown when the first curve's host is not a Floor.
                        MessageBoxUtilities.ShowMessage1(Localization.GetString("messageSelectSingleLayoutCurve", "Please select only one model line"), MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Splits a panel along the line from the first selected layout curve to the second. The
        /// curves are chosen for a left-right direction and must belong to the same panel; the
        /// side's floors are rebuilt when any main panel is marked RecreatePanels.
        /// </summary>
        internal bool SplitPanelBySelected(LayoutSplitOptions splitOptions = null)
        {
            bool result = false;
            try
            {
                HostLayoutSplitSettings splitSettings = _splitSettingsRepository.Open();

                LayoutCurve layoutCurve = null;
                LayoutCurve splitLayoutCurve1 = null;

                // SplitDirection.LeftRight tells the selection which pair of curves to accept; a
                // false result means cancelled or invalid selection.
                if (
                    !LayoutCurveSelectionManager.SelectTwoLayoutCurvesFromSamePanelForLayoutByDirection(_docH.ActiveUiDocument, CurvePersistanceSchema,
                        ref layoutCurve, ref splitLayoutCurve1, SplitDirection.LeftRight))
                {
                    return result;
                }

                if (splitSettings != null && layoutCurve != null && splitLayoutCurve1 != null)
                {
                    Transform hostTransform = null;
                    Floor hostWall = _docH.GetElement(layoutCurve.HostGuid, ref hostTransform) as Floor;

                    if (hostWall != null)
                    {
                        HostSplitM wallM = HostSplitM.Create(_docH, hostWall, null, HostInfoPersistance, CurvePersistanceSchema, hostTransform, LayerType.Shell);

                        // Support info is read once here and only passed on to FloorCreator when
                        // panels are rebuilt.
                        FloorSupportInfo splitLineInfo = PersistanceSchema.GetInfoFromElement(hostWall);

                        if (wallM != null)
                        {
                            string panelGuid = layoutCurve.SidePanelGuids.Find(x => splitLayoutCurve1.SidePanelGuids.Any(y => y == x));
                            SidePanel panel = wallM.HostInfoPersistance.FindPanel(panelGuid);

                            if (panel != null)
                            {
                                // The side GUID is kept as a string so the side can be found again
                                // after the split changes the stored side list.
                                string panelHostSideGuid = panel.HostSideGUID;

                                if (wallM.SplitPanelByFirstToSecond(layoutCurve, splitLayoutCurve1, splitSettings, panel, splitOptions))
                                {
                                    // The side is looked up only after a successful split, so the
                                    // recreate check sees its updated main panels.
                                    HostSide hostSide = wallM.HostInfoPersistance.HostSides
                                        .Find(x => x.Guid == panelHostSideGuid);

                                    if (hostSide != null)
                                    {
                                        if (hostSide.MainPanels.Any(x => x.RecreatePanels))
                                        {
                                            ConfigPaths pathSettings = HelperUtils.GetConfigPathsSettings(DocH);
                                            string error = string.Empty;
                                            // The whole host side is rebuilt with the side's
                                            // AppliedSettings, not the repository settings used
                                            // for the split.
                                            FloorCreator.CreateFloorForHostSide(wallM, hostSide, hostSide.AppliedSettings, pathSettings, splitLineInfo, ref error);

                                            if (!string.IsNullOrEmpty(error))
                                            {
                                                MessageBox.ShowMessage1(error, MessageBoxIcon.Warning);
                                                return false;
                                            }
                                        }
                                    }

                                    result = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBoxUtilities.ShowMessage1(Localization.GetString("messageSelectSingleLayoutCurve", "Please select only one model line"), MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Same selection as SplitPanelBySelected, but the split is placed at an offset, taken from
        /// stored offset settings or entered in a dialog. Returns false if the user declines to
        /// change an offset that does not fit the panel, cancels the dialog, or the split fails.
        /// </summary>
        internal bool SplitPanelBySelectedWithOffset(LayoutSplitOptions splitOptions = null)
        {
            bool result = false;
            try
            {
                HostLayoutSplitSettings splitSettings = _splitSettingsRepository.Open();

                LayoutCurve layoutCurve = null;
                LayoutCurve splitLayoutCurve1 = null;

                if (
                    !LayoutCurveSelectionManager.SelectTwoLayoutCurvesFromSamePanelForLayoutByDirection(_docH.ActiveUiDocument, CurvePersistanceSchema,
                        ref layoutCurve, ref splitLayoutCurve1, SplitDirection.LeftRight))
                {
                    return result;
                }

                if (splitSettings != null && layoutCurve != null && splitLayoutCurve1 != null)
                {
                    Transform hostTransform = null;
                    Floor hostWall = _docH.GetElement(layoutCurve.HostGuid, ref hostTransform) as Floor;

                    if (hostWall != null)
                    {
                        HostSplitM wallM = HostSplitM.Create(_docH, hostWall, null, HostInfoPersistance, CurvePersistanceSchema, hostTransform, LayerType.Shell);

                        if (wallM != null)
                        {
                            // Read before the split so the same support info is used if floors are
                            // rebuilt below.
                            FloorSupportInfo splitLineInfo = SupportSplit.Persistance.Schemas.PersistanceSchema.GetInfoFromElement(hostWall);

                            string panelGuid = layoutCurve.SidePanelGuids.Find(x => splitLayoutCurve1.SidePanelGuids.Any(y => y == x));
                            SidePanel panel = wallM.HostInfoPersistance.FindPanel(panelGuid);

                            if (panel != null)
                            {
                                string panelHostSideGuid = panel.HostSideGUID;
                                HostSide hostSide = wallM.HostInfoPersistance.HostSides.Find(x => x.Guid == panelHostSideGuid);

                                if (hostSide != null)
                                {
                                    // The width is measured with the side's GetActualLRV result
                                    // and is compared with the offset, then handed to the offset
                                    // dialog.
                                    double currentPanelWidth = panel.GetWidth(hostSide.GetActualLRV());

                                    // With the dialog turned off, the split goes ahead with the
                                    // stored offset; with it on, the dialog result decides.
                                    bool splitOrNot = !ModelessMenuCommandProvider.ShowOffsetForm;

                                    // DocHolder is set on the provided settings before the dialog
                                    // or the split uses them.
                                    OffsetSplitSettings offsetSplitSettings = _splitSettingsRepository.OffsetSplitSettingsProvider.Provide();
                                    offsetSplitSettings.DocHolder = _docH;

                                    // The stored offset has to be smaller than the panel width.
                                    // Example: width 4.0 and offset 4.5, or width 4.0 and offset
                                    // 4.0, both ask the user; width 4.0 and offset 3.0 skips the
                                    // question. The check is skipped when the dialog will be shown
                                    // anyway.
                                    if (!ModelessMenuCommandProvider.ShowOffsetForm && currentPanelWidth.IsLessOrEqual(offsetSplitSettings.Offset))
                                    {
                                        // Yes sets the static ShowOffsetForm flag on
                                        // ModelessMenuCommandProvider, so the dialog opens now and
                                        // on later calls too; this method never sets it back to
                                        // false.
                                        if (MessageBox.ShowMessageYesNo("Split copy offset is bigger than panel width. Do you want to enter new offset value?") == System.Windows.Forms.DialogResult.Yes)
                                        {
                                            ModelessMenuCommandProvider.ShowOffsetForm = true;
                                        }
                                        else
                                        {
                                            // No stops the command without splitting.
                                            return false;
                                        }
                                    }

                                    if (ModelessMenuCommandProvider.ShowOffsetForm)
                                    {
                                        OffsetWindow offsetWindow = new OffsetWindow(_docH, offsetSplitSettings, currentPanelWidth);
                                        // ShowDialog returns a nullable bool; only an explicit
                                        // true counts, so closing or cancelling gives false.
                                        splitOrNot = offsetWindow.ShowDialog() == true;

                                        if (splitOrNot)
                                        {
                                            // The offset edited in the window replaces the
                                            // provider's settings for this split.
                                            offsetSplitSettings = offsetWindow.OffsetS;
                                        }
                                    }

                                    // Short-circuit: SplitPanelByFirstToSecondWithOffset is not
                                    // called when splitOrNot is false.
                                    if (splitOrNot && wallM.SplitPanelByFirstToSecondWithOffset(layoutCurve, splitLayoutCurve1, offsetSplitSettings.Offset, splitSettings, panel, splitOptions))
                                    {
                                        // Looked up again by the saved GUID so the recreate check
                                        // uses the side as it is after the split.
                                        hostSide = wallM.HostInfoPersistance.HostSides
                                            .Find(x => x.Guid == panelHostSideGuid);

                                        if (hostSide != null)
                                        {
                                            if (hostSide.MainPanels.Any(x => x.RecreatePanels))
                                            {
                                                ConfigPaths pathSettings = HelperUtils.GetConfigPathsSettings(DocH);
                                                string error = string.Empty;
                                                FloorCreator.CreateFloorForHostSide(wallM, hostSide, hostSide.AppliedSettings, pathSettings, splitLineInfo, ref error);

                                                if (!string.IsNullOrEmpty(error))
                                                {
                                                    MessageBox.ShowMessage1(error, MessageBoxIcon.Warning);
                                                    return false;
                                                }
                                            }
                                        }

                                        result = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Shown when the first curve's host is not a Floor.
                        MessageBoxUtilities.ShowMessage1(Localization.GetString("messageSelectTwoLayoutCurvesDefiningRegionOrPane", "Please select two model lines which define Region or Panel"), MessageBoxIcon.Information);
                    }
                }
            }
            catch
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Aligns the splits of a floor side to other line-based elements: one element for
        /// start-point alignment, two when AllignType.Centers. Floors are rebuilt only for the main
        /// panel that holds the chosen layout curve.
        /// </summary>
        internal bool AllignSplits(AllignType allignType, LayoutSplitOptions splitOptions)
        {
            bool result = false;
            try
            {
                // retryIfUserDidNotSelect repeats the prompt if nothing was picked; a null result
                // still ends the command with false.
                Element element1 = SelectionUtils.PromptUserToSelectInModel(
                    _docH.UiApp, ObjectType.Element, new LocationLineBasedElementSelectionFilter(),
                    Localization.GetString("messageSelectAnyLineBasedElementToAlignWith", "Please select any line based element to align with it's start point."),
                    retryIfUserDidNotSelect: true);

                if (element1 != null)
                {
                    Element element2 = null;
                    // Only Centers needs a second element; for any other type element2 stays null
                    // and AlignSplits receives null.
                    if (allignType == AllignType.Centers)
                    {
                        element2 = SelectionUtils.PromptUserToSelectInModel(
                            _docH.UiApp, ObjectType.Element, new LocationLineBasedElementSelectionFilter(),
                            Localization.GetString("messageSelectSecondAnyLineBasedElementToAlignWith", "Please second select any line based element to align with it's start point."),
                            retryIfUserDidNotSelect: true);

                        if (element2 == null)
                        {
                            return result;
                        }
                    }

                    // The layout curve is chosen after the reference elements; the filter accepts
                    // only curves valid for alignment.
                    LayoutCurve layoutCurve = LayoutCurveSelectionManager.GetLayoutCurve(_docH.Doc, CurvePersistanceSchema,
                        new ProfileLayoutCurveSelectionFilterForAllign(CurvePersistanceSchema),
                        Localization.GetString("messageSelectLayoutCurveForToAllignFloorSideSplits", "Please select layout curve defining floor side"));

                    if (layoutCurve != null)
                    {
                        Transform hostTransform = null;
                        Floor host = _docH.GetElement(layoutCurve.HostGuid, ref hostTransform) as Floor;

                        if (host != null)
                        {
                            HostSplitM floorM = HostSplitM.Create(_docH, host, null, HostInfoPersistance, CurvePersistanceSchema, hostTransform, LayerType.Shell);

                            AssignInnerSplitLinesByInnerSupports(floorM);

                            FloorSupportInfo splitLineInfo = PersistanceSchema.GetInfoFromElement(host);

                            if (floorM != null)
                            {
                                // The first main panel GUID is taken before AlignSplits so the
                                // main panel can be found again afterwards.
                                string panelGuid = layoutCurve.MainPanelGuids.FirstOrDefault();

                                if (floorM.AlignSplits(layoutCurve, element1, element2, splitOptions))
                                {
                                    MainPanel mp = floorM.HostInfoPersistance.FindMainPanel(panelGuid);

                                    if (mp != null && mp.RecreatePanels)
                                    {
                                        HostSide hostSide = floorM.HostInfoPersistance.FindHostSide(mp.HostSideGUID);

                                        ConfigPaths pathSettings = HelperUtils.GetConfigPathsSettings(DocH);
                                        string error = string.Empty;
                                        // Only this main panel is rebuilt, with its own
                                        // AppliedSettings.
                                        FloorCreator.CreateFloorForMainPanel(floorM, hostSide, mp, mp.AppliedSettings, pathSettings, splitLineInfo, ref error);

                                        if (!string.IsNullOrEmpty(error))
                                        {
                                            MessageBox.ShowMessage1(error, MessageBoxIcon.Warning);
                                            return false;
                                        }
                                    }

                                    result = true;
                                }
                            }
                        }
                        else
                        {
                            // Shown when the curve's host is not a Floor.
                            MessageBoxUtilities.ShowMessage1(Localization.GetString("messageSelectSingleLayoutCurve", "Please select only one model line"), MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Joins the two panels on either side of a chosen common layout curve, then connects lines
        /// on that side, saves the host info and rebuilds the side's floors when any main panel is
        /// marked RecreatePanels.
        /// </summary>
        internal bool JoinLayoutPanels()
        {
            bool result = false;
            try
            {
                // Open's return value is not used here.
                _splitSettingsRepository.Open();
                LayoutCurve splitLayoutCurve = null;

                splitLayoutCurve = LayoutCurveSelectionManager.GetLayoutCurve(_docH.Doc, CurvePersistanceSchema,
                    new ProfileLayoutCurveSelectionFilterForJoin(CurvePersistanceSchema),
                    Localization.GetString("messageSelectLayoutCurveForJoin", "Please select common layout curve between two panels"));

                if (splitLayoutCurve != null)
                {
                    Transform hostTransform = null;
                    Floor host = _docH.GetElement(splitLayoutCurve.HostGuid, ref hostTransform) as Floor;

                    if (host != null)
                    {
                        HostSplitM floorM = HostSplitM.Create(_docH, host, null, HostInfoPersistance, CurvePersistanceSchema, hostTransform, LayerType.Shell);

                        AssignInnerSplitLinesByInnerSupports(floorM);

                        FloorSupportInfo splitLineInfo = PersistanceSchema.GetInfoFromElement(host);

                        if (floorM != null)
                        {
                            // The side is taken from the curve's first HostSideGuids entry; if the
                            // curve has none, FirstOrDefault gives null and no side matches.
                            HostSide hostSide =
                                floorM.HostInfoPersistance.HostSides.Find(
                                    x => x.Guid == splitLayoutCurve.HostSideGuids.FirstOrDefault());

                            if (hostSide != null)
                            {
                                // Nothing after this runs unless the join succeeds, so a failed
                                // join leaves result false.
                                if (floorM.JoinPanelsByEdge(splitLayoutCurve))
                                {
                                    // Only the joined side has its lines connected before saving.
                                    floorM.ConnectSameModelLinesToOneBetweenAllSides(hostSide);

                                    floorM.HostInfoPersistance.SaveInfo(_docH.Doc,
                                        floorM.HostModel.HostElement.UniqueId,
                                        floorM.HostModel.Layer, CurvePersistanceSchema);

                                    // Looked up again after saving so the recreate check reads the
                                    // side as stored after the join.
                                    hostSide =
                                floorM.HostInfoPersistance.HostSides.Find(
                                    x => x.Guid == splitLayoutCurve.HostSideGuids.FirstOrDefault());

                                    if (hostSide.MainPanels.Any(mp => mp.RecreatePanels))
                                    {
                                        ConfigPaths pathSettings = HelperUtils.GetConfigPathsSettings(DocH);
                                        string error = string.Empty;
                                        FloorCreator.CreateFloorForHostSide(floorM, hostSide,
                                            hostSide.AppliedSettings, pathSettings, splitLineInfo, ref error);

                                        if (!string.IsNullOrEmpty(error))
                                        {
                                            MessageBox.ShowMessage1(error, MessageBoxIcon.Warning);
                                            return false;
                                        }
                                    }

                                    result = true;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Removes the layout from one region (main panel) chosen through a panel layout curve. The
        /// result is whatever DeleteLayoutFromMainPanel returns; no floor rebuild or save is done
        /// in this method.
        /// </summary>
        internal bool DeleteLayoutFromRegion()
        {
            bool result = false;
            try
            {
                LayoutCurve layoutCurve = LayoutCurveSelectionManager.GetOrSelectPanelLayoutCurveFromRegion(_docH.ActiveUiDocument, CurvePersistanceSchema);

                Transform hostTransform = null;
                Floor hostFloor = _docH.GetElement(layoutCurve.HostGuid, ref hostTransform) as Floor;

                if (hostFloor != null)
                {
                    HostSplitM hostM = HostSplitM.Create(_docH, hostFloor, null, HostInfoPersistance, CurvePersistanceSchema, hostTransform, LayerType.Shell);

                    if (hostM != null)
                    {
                        // Uses the first main panel GUID on the curve; a curve with none gives a
                        // null GUID and no main panel.
                        MainPanel mainPanel = hostM.HostInfoPersistance.FindMainPanel(layoutCurve.MainPanelGuids.FirstOrDefault());

                        if (mainPanel != null)
                        {
                            result = hostM.DeleteLayoutFromMainPanel(mainPanel);
                        }
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Removes layouts from whole floors picked by the user, one after another, through
        /// DeleteLayoutWithoutPanelsOnly.
        /// </summary>
        internal bool DeleteLayoutFromFloor()
        {
            bool result = false;
            try
            {
                // Calls HostSplitMUtils directly instead of the local wrapper, so no inner support
                // curves are attached here.
                List<HostSplitM> floorMs = HostSplitMUtils.GetOrPromptToSelectFloor(_docH, HostInfoPersistance, CurvePersistanceSchema,
                                                                LayerType.Shell);

                if (!floorMs.IsNullOrEmptyIList())
                {
                    for (int i = 0; i < floorMs.Count; i++)
                    {
                        floorMs[i].DeleteLayoutWithoutPanelsOnly();

                        // As in Split, the view is refreshed between floors only when more than
                        // one floor is processed.
                        if (floorMs.Count > 1)
                        {
                            _docH.RefreshActiveView();
                        }
                    }

                    // True once the loop finishes for a non-empty list, whatever each delete did.
                    result = true;
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Removes the layout from one host side, found through a layout curve the user picks with
        /// a single-side filter. Returns the result of DeleteLayoutFromSide, or false when any
        /// lookup fails.
        /// </summary>
        internal bool DeleteLayoutFromSide()
        {
            bool result = false;
            try
            {
                LayoutCurve splitLayoutCurve = null;

                splitLayoutCurve = LayoutCurveSelectionManager.GetLayoutCurve(_docH.Doc, CurvePersistanceSchema,
                    new ProfileLayoutCurveSelectionFilterForSingleSide(CurvePersistanceSchema),
                    Localization.GetString("messageSelectLayoutCurveForToAllignRoofSideSplits", "Please select layout curve defining roof side"));

                if (splitLayoutCurve != null)
                {
                    Transform hostTransform = null;
                    Floor host = _docH.GetElement(splitLayoutCurve.HostGuid, ref hostTransform) as Floor;

                    if (host != null)
                    {
                        HostSplitM floorM = HostSplitM.Create(_docH, host, null, HostInfoPersistance, CurvePersistanceSchema, hostTransform, LayerType.Shell);

                        if (floorM != null)
                        {
                            // Despite its name this is a HostSide: the one whose GUID equals the
                            // curve's first HostSideGuids entry.
                            var artificialPanel = floorM.HostInfoPersistance.HostSides
                                .Find(x => x.Guid == splitLayoutCurve.HostSideGuids.FirstOrDefault());

                            if (artificialPanel != null)
                            {
                                result = floorM.DeleteLayoutFromSide(artificialPanel);
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Chooses between the two spacing values by type: SpacingType.Max returns maxStudSpacing,
        /// any other type returns studSpacing. Example: (Max, 600, 400) gives 600; any other type
        /// with the same numbers gives 400. Static and without side effects.
        /// </summary>
        internal static double GetSpacingBySettings(SpacingType studSpacingType, double maxStudSpacing, double studSpacing)
        {
            return studSpacingType == SpacingType.Max
                ? maxStudSpacing
                : studSpacing;
        }

        /// <summary>
        /// Rebuilds the layout of whole floors after they change. For each floor it records every
        /// mapped side's split type, face, settings and whether it has created panels, deletes the
        /// layout, clears the sides, splits each recorded face again and rebuilds floors where
        /// needed. Returns true if at least one re-split side has side panels.
        /// </summary>
        internal bool UpdateSplitFloor(SplitType splitType, LayoutSplitOptions splitOptions = null)
        {
            bool result = false;

            try
            {
                // Works on the Skeleton layer and runs SupportManager.UpdateFloorSupports on each
                // host before its model is built, so supports are updated before the re-split.
                List<HostSplitM> hostSplitMs = GetOrPromptToSelectFloor(_docH, HostInfoPersistance, CurvePersistanceSchema,
                                                                    LayerType.Skeleton, SupportManager.UpdateFloorSupports);

                if (!hostSplitMs.IsNullOrEmptyIList())
                {
                    // Config paths are read once and reused for every floor rebuilt below.
                    ConfigPaths pathSettings = HelperUtils.GetConfigPathsSettings(DocH);

                    // Open's return value is not used; each side is re-split with its own
                    // AppliedSettings.
                    _splitSettingsRepository.Open();

                    for (int i = 0; i < hostSplitMs.Count; i++)
                    {
                        // Floors without stored sides are skipped; there is nothing to rebuild.
                        if (hostSplitMs[i].HostInfoPersistance != null && !hostSplitMs[i].HostInfoPersistance.HostSides.IsNullOrEmptyIList())
                        {
                            // Sides are matched to the current faces first, so the GUID lookup
                            // below finds each side's face in the changed geometry.
                            hostSplitMs[i].TryToMapSidesWithFaces();

                            // The snapshot is taken before DeleteLayout and Clear, which remove
                            // the sides it is read from.
                            List<Tuple<SplitType, HostFaceM, HostLayoutSplitSettings, bool>> splits = new List<Tuple<SplitType, HostFaceM, HostLayoutSplitSettings, bool>>();

                            foreach (HostSide hs in hostSplitMs[i].HostInfoPersistance.HostSides)
                            {
                                // A side whose GUID matches no current face is dropped and is not
                                // split again.
                                HostFaceM face = hostSplitMs[i].HostModel.HostAllFaces.Find(x => x.Guid == hs.Guid);
                                if (face != null)
                                {
                                    // Checked before the delete, since deleting the layout can
                                    // change what the document holds for this side.
                                    bool containsAnyCreatedPanel = hs.ContainsAnyCreatedPanel(_docH.Doc);

                                    splits.Add(new Tuple<SplitType, HostFaceM, HostLayoutSplitSettings, bool>(hs.SplitBy, face, hs.AppliedSettings, containsAnyCreatedPanel));
                                }
                            }

                            // isWallHandAndHandler is passed as true for this delete.
                            hostSplitMs[i].DeleteLayout(isWallHandAndHandler: true);

                            // The side list is emptied so the re-split starts with no sides, and
                            // the sides it creates do not mix with old ones.
                            hostSplitMs[i].HostInfoPersistance.HostSides.Clear();

                            // Support info is read after the delete and used by FloorCreator
                            // below.
                            FloorSupportInfo splitLineInfo = PersistanceSchema.GetInfoFromElement(hostSplitMs[i].HostModel.HostElement);

                            if (!splits.IsNullOrEmptyIList())
                            {
                                foreach (var split in splits)
                                {
                                    // Both static flags on LayoutCurve are set from the same
                                    // UseFamilyForLayoutCurves value before each face is split;
                                    // being static, they keep the last split's value after this
                                    // method returns.
                                    LayoutCurve.UseFamilyForLayoutCurves = split.Item3.MainSplit.UseFamilyForLayoutCurves;
                                    LayoutCurve.UseFamilyForPanelLayoutCurves = split.Item3.MainSplit.UseFamilyForLayoutCurves;

                                    // Each face is split with the type and settings saved for its
                                    // side, plus the created-panel flag from the snapshot.
                                    HostFaceSplitUtils.SplitByFaceProfile(hostSplitMs[i], split.Item2, split.Item3, split.Item1, split.Item4, splitOptions: splitOptions);

                                    HostSide updatedHostSide = hostSplitMs[i].HostInfoPersistance.HostSides
                                        .Find(x => x.Guid == split.Item2.Guid);

                                    // result is not reset per floor, so once one floor's side gets
                                    // panels, later floors also go through the rebuild and save
                                    // block below.
                                    if (updatedHostSide != null && !updatedHostSide.SidePanels.IsNullOrEmptyIList())
                                    {
                                        result = true;
                                    }
                                }

                                if (result)
                                {
                                    // A separate list is made so the loop below does not enumerate
                                    // HostSides itself while floors are created for its sides.
                                    List<HostSide> updatedHostSides = hostSplitMs[i].HostInfoPersistance.HostSides.Select(x => x).ToList();

                                    if (updatedHostSides != null)
                                    {
                                        // The outer check avoids reading config for floors with
                                        // nothing to rebuild; the inner check picks the sides to
                                        // rebuild.
                                        if (updatedHostSides.Any(rs => rs.MainPanels.Any(mp => mp.RecreatePanels)))
                                        {
                                            string error = string.Empty;

                                            foreach (HostSide updatedHostSide in updatedHostSides)
                                            {
                                                if (updatedHostSide.MainPanels.Any(mp => mp.RecreatePanels))
                                                {
                                                    // All sides share one error string; the first
                                                    // non-empty error shows a warning and returns false,
                                                    // so the remaining floors and this floor's SaveInfo
                                                    // are skipped.
                                                    FloorCreator.CreateFloorForHostSide(hostSplitMs[i], updatedHostSide, updatedHostSide.AppliedSettings, pathSettings, splitLineInfo, ref error);
                                                    if (!string.IsNullOrEmpty(error))
                                                    {
                                                        MessageBoxUtilities.ShowMessage1(error, MessageBoxIcon.Warning);
                                                        return false;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Lines are joined across all sides before the info is saved,
                                    // as in Split.
                                    hostSplitMs[i].ConnectSameModelLinesToOneBetweenAllSides();

                                    hostSplitMs[i].HostInfoPersistance.SaveInfo(_docH.Doc, hostSplitMs[i].HostModel.HostElement.UniqueId,
                                        hostSplitMs[i].HostModel.Layer, CurvePersistanceSchema);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Re-splits the one floor side picked by clicking a face, using either its first main
        /// panel's last settings or the side's own settings, then rebuilds floors if needed and
        /// saves. The side keeps the settings it had before, which are written back before saving.
        /// </summary>
        public bool UpdateSplitFloorByFace(SplitType splitType, bool allowCenterForFreeBoth, bool allowDglrBiggerThenStudSpacing, bool applyLastSettings, bool fixVectors)
        {
            try
            {
                // Unlike SplitByFace, the face filter and model always use the Shell layer.
                ISelectionFilter floorsOnly = new FloorFaceSelectionFilter(_docH.AllDocuments, LayerType.Shell);
                Reference selectedSingleSiteFaceReference = SelectionUtils.PromptUserToSelectAndGetReference(
                    _docH.UiApp, ObjectType.PointOnElement, floorsOnly,
                    Localization.GetString("messageSelectFloorFace", "Select floor face"));

                if (selectedSingleSiteFaceReference != null)
                {
                    Transform hostTransform = null;
                    HostObject hostElement = null;
                    var face = FloorUtils.GetFaceAndFloorByReference(_docH.AllDocuments, selectedSingleSiteFaceReference,
                        LayerType.Shell, ref hostElement, ref hostTransform);

                    if (hostElement != null && hostElement.Category != null &&
                        hostElement.Category.Id.IntOrLong() == (long)BuiltInCategory.OST_Floors && face != null)
                    {
                        FaceInfo fi = new FaceInfo(face, selectedSingleSiteFaceReference, hostElement,
                            hostTransform);

                        // fixVectors is passed on as variablesFix when the model is built.
                        var floorM = HostSplitM.Create(_docH, hostElement as Floor, fi,
                            HostInfoPersistance, CurvePersistanceSchema, hostTransform, LayerType.Shell, variablesFix: fixVectors);

                        AssignInnerSplitLinesByInnerSupports(floorM);

                        FloorSupportInfo splitLineInfo = PersistanceSchema.GetInfoFromElement(floorM.HostModel.HostElement);

                        if (floorM != null)
                        {
                            // Sides are matched to faces first, so a side whose face changed can
                            // still be found through the selected face's GUID.
                            floorM.MapSidesWithFaces();

                            HostSide updatedHost = floorM.HostInfoPersistance.HostSides
                                .Find(x => x.Guid == floorM.HostModel.SelectedFace.Guid);

                            // No stored side matches the clicked face: if more than one side is
                            // left unmatched a warning is shown, otherwise the command stops
                            // silently. Example: 2 unmatched sides gives the warning; 1 or 0 gives
                            // a plain false.
                            if(updatedHost == null)
                            {
                                if(floorM.GetSidesDoNotMapWithFacesCount() > 1)
                                {
                                    // Only the key is passed, without fallback text.
                                    MessageBox.ShowMessage1(Localization.GetString("messageMoreThanOneFaceModified"), MessageBoxIcon.Warning);
                                    return false;
                                }

                                return false;
                            }

                            string sideGuid = updatedHost.Guid;

                            HostLayoutSplitSettings splitSettings = null;
                            // The side's settings are kept so they can be written back after
                            // ModifySplit, which may change them.
                            HostLayoutSplitSettings actualSplitSettingsBeforeChange = updatedHost.AppliedSettings;

                            // With applyLastSettings and at least one main panel, the first main
                            // panel's AppliedSettings drive the re-split; otherwise the side's own
                            // settings do.
                            if (applyLastSettings && !updatedHost.MainPanels.IsNullOrEmpty())
                            {
                                splitSettings = updatedHost.MainPanels.First().AppliedSettings;
                            }
                            else 
                            {
                                splitSettings = actualSplitSettingsBeforeChange;
                            }

                            // The two flags are wrapped in a new LayoutSplitOptions; a failed
                            // modify ends the command before anything is saved.
                            if (!floorM.ModifySplit(updatedHost, splitSettings, new LayoutSplitOptions(allowCenterForFreeBoth, allowDglrBiggerThenStudSpacing)))
                            {
                                return false;
                            }

                            // The side is looked up again by GUID because ModifySplit can change
                            // the stored side list.
                            updatedHost = floorM.HostInfoPersistance.HostSides.Find(x => x.Guid == sideGuid);

                            if (updatedHost != null)
                            {
                                if (updatedHost.MainPanels.Any(mp => mp.RecreatePanels))
                                {
                                    ConfigPaths pathSettings = HelperUtils.GetConfigPathsSettings(DocH);
                                    string error = string.Empty;
                                    FloorCreator.CreateFloorForHostSide(floorM, updatedHost, updatedHost.AppliedSettings, pathSettings, splitLineInfo,
                                        ref error);
                                    if (!string.IsNullOrEmpty(error))
                                    {
                                        MessageBoxUtilities.ShowMessage1(error, MessageBoxIcon.Warning);
                                        return false;
                                    }
                                }
                            }

                            // restore actual settings
                            updatedHost.AppliedSettings = actualSplitSettingsBeforeChange;

                            // Saved after the settings are written back, so the stored side keeps
                            // the settings it had before this command.
                            floorM.HostInfoPersistance.SaveInfo(_docH.Doc, floorM.HostModel.HostElement.UniqueId,
                                floorM.HostModel.Layer, CurvePersistanceSchema);

                            return true;
                        }
                    }
                }
                else
                {
                    // Shown when no face was picked.
                    MessageBoxUtilities.ShowMessage1(Localization.GetString("messageSelectSingleLayoutCurve", "Please select only one model line"), MessageBoxIcon.Information);
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Changes the side panel layout of one region (main panel) chosen through a region layout
        /// curve, then connects lines, saves, and rebuilds that main panel's floors if it is marked
        /// RecreatePanels.
        /// </summary>
        internal bool ModifySidePanelsLayout()
        {
            bool result = false;
            try
            {
                HostLayoutSplitSettings repositorySettings = _splitSettingsRepository.Open();

                LayoutCurve layoutCurve = LayoutCurveSelectionManager.GetLayoutCurve(_docH.Doc, CurvePersistanceSchema,
                    new ProfileLayoutCurveSelectionFilterForRegionModify(CurvePersistanceSchema),
                    Localization.GetString("messageSelectLayoutCurveForRegionModification", "Please select layout curve defining Region"));

                if (repositorySettings != null && layoutCurve != null)
                {
                    // Read before the host checks so the same paths are ready for FloorCreator
                    // later.
                    ConfigPaths pathSettings = HelperUtils.GetConfigPathsSettings(DocH);

                    Transform hostTransform = null;
                    Floor host = _docH.GetElement(layoutCurve.HostGuid, ref hostTransform) as Floor;

                    if (host != null)
                    {
                        HostSplitM floorM = HostSplitM.Create(_docH, host, null, HostInfoPersistance, CurvePersistanceSchema, hostTransform, LayerType.Shell);

                        AssignInnerSplitLinesByInnerSupports(floorM);

                        FloorSupportInfo splitLineInfo = PersistanceSchema.GetInfoFromElement(host);

                        if (floorM != null)
                        {
                            MainPanel mp = floorM.HostInfoPersistance.FindMainPanel(layoutCurve.MainPanelGuids.FirstOrDefault());

                            // Short-circuit: ModifySplitForMainPanel runs only when the main panel
                            // was found; it gets the floor default panel visibility and the panel
                            // split settings provider.
                            if (mp != null &&
                                floorM.ModifySplitForMainPanel(PanelWindowVisibility.CreateDefaultPanelWindowVisibilityForFloorSplit(), mp,
                                _splitSettingsRepository.PanelSplitSettingsProvider, null))
                            {
                                // Lines are joined and the info saved before rebuilding, so
                                // FloorCreator works from the stored layout.
                                floorM.ConnectSameModelLinesToOneBetweenAllSides();

                                floorM.HostInfoPersistance.SaveInfo(_docH.Doc,
                                    floorM.HostModel.HostElement.UniqueId,
                                    floorM.HostModel.Layer, CurvePersistanceSchema);

                                // The main panel is found again by GUID after saving, since the
                                // stored object can be replaced during the modify.
                                mp = floorM.HostInfoPersistance.FindMainPanel(mp.GUID);

                                if (mp != null && mp.RecreatePanels)
                                {
                                    HostSide hostSide = floorM.HostInfoPersistance.FindHostSide(mp.HostSideGUID);

                                    string error = string.Empty;
                                    // Only this main panel is rebuilt, with its own
                                    // AppliedSettings.
                                    FloorCreator.CreateFloorForMainPanel(floorM, hostSide, mp, mp.AppliedSettings, pathSettings, splitLineInfo, ref error);

                                    if (!string.IsNullOrEmpty(error))
                                    {
                                        MessageBox.ShowMessage1(error, MessageBoxIcon.Warning);
                                        return false;
                                    }
                                }

                                result = true;
                            }
                        }
                    }
                    else
                    {
                        MessageBoxUtilities.ShowMessage1(Localization.GetString("messageSelectSingleLayoutCurve", "Please select only one model line"), MessageBoxIcon.Information);
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Same as ModifySidePanelsLayout, but the region is found from a created floor panel the
        /// user selects: the host info whose side panels list that floor's UniqueId as
        /// CreatedElementGUID gives the host, side and main panel.
        /// </summary>
        public bool ModifyPanelLayoutByCreatedPanel()
        {
            bool result = false;
            try
            {
                HostLayoutSplitSettings repositorySettings = _splitSettingsRepository.Open();

                // The filter accepts only floors that carry side panel persistence, so the pick is
                // a created panel rather than a host floor.
                HasSidePanelPersistance selectionFilter = new HasSidePanelPersistance(BuiltInCategory.OST_Floors);

                // Uses the current selection when there is one, otherwise prompts;
                // isWallHandAndHandler is false here.
                Floor selectedFloor = SelectionUtils.GetElementFromSelectionOrPrompt(_docH.Doc, selectionFilter,
                    Localization.GetString("messageSelectFloorSidePanel", "Please select floor side panel"),
                    isWallHandAndHandler: false) as Floor;

                if (repositorySettings != null && selectedFloor != null)
                {
                    // Reads every stored host info record in the document to find the one that
                    // created the selected panel.
                    List<HostInfo> infos = HostInfoPersistance.GetAll(_docH.Doc);

                    if (!infos.IsNullOrEmptyIList())
                    {
                        // A record matches when any side panel's CreatedElementGUID equals the
                        // selected floor's UniqueId; the first match is used.
                        HostInfo info = infos.FindAll(hI => hI.HostSides.Any(hs => hs.SidePanels.Any(sp => selectedFloor.UniqueId == sp.CreatedElementGUID))).First();

                        if (info != null)
                        {
                            ConfigPaths pathSettings = HelperUtils.GetConfigPathsSettings(DocH);

                            Transform hostTransform = null;
                            // The host floor comes from the record's HostGuid, with its transform
                            // filled through ref.
                            Floor floor = _docH.GetElement(info.HostGuid, ref hostTransform) as Floor;

                            if (floor != null)
                            {
                                HostSplitM floorM = HostSplitM.Create(_docH, floor, null, HostInfoPersistance, CurvePersistanceSchema, hostTransform, LayerType.Shell);

                                AssignInnerSplitLinesByInnerSupports(floorM);

                                FloorSupportInfo splitLineInfo = PersistanceSchema.GetInfoFromElement(floor);

                                if (floorM != null)
                                {
                                    // The side and then the main panel are found by the same
                                    // CreatedElementGUID test as the record.
                                    HostSide hostSide = floorM.HostInfoPersistance.HostSides.Where(hs => hs.SidePanels.Any(sp => selectedFloor.UniqueId == sp.CreatedElementGUID)).FirstOrDefault();

                                    if (hostSide != null)
                                    {
                                        MainPanel mp = hostSide.MainPanels.Where(m => m.SidePanels.Any(sp => selectedFloor.UniqueId == sp.CreatedElementGUID)).FirstOrDefault();

                                        if (mp != null &&
                                            floorM.ModifySplitForMainPanel(PanelWindowVisibility.CreateDefaultPanelWindowVisibilityForFloorSplit(), mp,
                                            _splitSettingsRepository.PanelSplitSettingsProvider, null))
                                        {
                                            floorM.ConnectSameModelLinesToOneBetweenAllSides();

                                            floorM.HostInfoPersistance.SaveInfo(_docH.Doc,
                                                floorM.HostModel.HostElement.UniqueId,
                                                floorM.HostModel.Layer, CurvePersistanceSchema);

                                            // Looked up again after saving, as in
                                            // ModifySidePanelsLayout.
                                            mp = floorM.HostInfoPersistance.FindMainPanel(mp.GUID);

                                            if (mp != null && mp.RecreatePanels)
                                            {
                                                hostSide = floorM.HostInfoPersistance.FindHostSide(mp.HostSideGUID);

                                                string error = string.Empty;
                                                FloorCreator.CreateFloorForMainPanel(floorM, hostSide, mp, mp.AppliedSettings, pathSettings, splitLineInfo, ref error);

                                                if (!string.IsNullOrEmpty(error))
                                                {
                                                    MessageBox.ShowMessage1(error, MessageBoxIcon.Warning);
                                                    return false;
                                                }
                                            }

                                            result = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Re-splits floor sides found from one or more selected created panels. With
        /// updateWholeHost every side of each affected floor is redone; otherwise only sides that
        /// own a selected panel. Returns true only when at least one ModifySplit succeeded and no
        /// rebuild error came up.
        /// </summary>
        public bool UpdateSplitFloorByCreatedPanel(SplitType splitType, bool allowCenterForFreeBoth, bool allowDglrBiggerThenStudSpacing, bool updateWholeHost)
        {
            try
            {
                HasSidePanelPersistance selectionFilter = new HasSidePanelPersistance(BuiltInCategory.OST_Floors);

                // Only UniqueIds are kept; they are matched against each side panel's
                // CreatedElementGUID.
                List<string> selectedFloorGuids = SelectionUtils.GetSelectedElementsOrPrompt(_docH.UiDoc, selectionFilter,
                    Localization.GetString("messageSelectFloorSidePanel", "Please select floor side panel"))
                    .Select(f => f.UniqueId).ToList();

                bool atLeastOneChangeWasMade = false;

                if (!selectedFloorGuids.IsNullOrEmptyIList())
                {
                    List<HostInfo> infos = HostInfoPersistance.GetAll(_docH.Doc);

                    if (!infos.IsNullOrEmptyIList())
                    {
                        // Each floor is visited once, however many of its panels were selected.
                        // Example: two panels picked on floor A and one on floor B process A once
                        // and B once.
                        foreach (HostInfo hi in infos.Where(hi => hi.HostSides.Any(hs => hs.SidePanels.Any(p => selectedFloorGuids.Any(id => id == p.CreatedElementGUID)))))
                        {
                            Transform hostTransform = null;
                            Floor floor = _docH.GetElement(hi.HostGuid, ref hostTransform) as Floor;

                            if (floor != null)
                            {
                                HostSplitM floorM = HostSplitM.Create(_docH, floor, null, HostInfoPersistance, CurvePersistanceSchema, hostTransform, LayerType.Shell);

                                AssignInnerSplitLinesByInnerSupports(floorM);

                                if (floorM != null)
                                {
                                    List<HostSide> hss = null;

                                    if (updateWholeHost)
                                    {
                                        // Copies the side list so changes made by ModifySplit do
                                        // not affect the loop.
                                        hss = floorM.HostInfoPersistance.HostSides.ToList();
                                    }
                                    else
                                    {
                                        // Only sides with at least one selected panel are redone.
                                        hss = floorM.HostInfoPersistance.HostSides.Where(hs => hs.SidePanels.Any(p => selectedFloorGuids.Any(id => id == p.CreatedElementGUID))).ToList();
                                    }

                                    if (hss.Count > 0)
                                    {
                                        FloorSupportInfo splitLineInfo = PersistanceSchema.GetInfoFromElement(floor);

                                        if (floorM != null)
                                        {
                                            // Sides are mapped to current faces once per floor
                                            // before any side is modified.
                                            floorM.MapSidesWithFaces();

                                            for (int z = 0; z < hss.Count; z++)
                                            {
                                                // The GUID is kept so the side can be found again
                                                // after ModifySplit.
                                                string floorSideGuid = hss[z].Guid;

                                                HostLayoutSplitSettings splitSettings = null;
                                                HostLayoutSplitSettings actualSplitSettingsBeforeChange = hss[z].AppliedSettings;
                                                // Unlike UpdateSplitFloorByFace there is no flag:
                                                // the first main panel's settings are used whenever
                                                // the side has main panels.
                                                if (!hss[z].MainPanels.IsNullOrEmpty())
                                                {
                                                    splitSettings = hss[z].MainPanels.First().AppliedSettings;
                                                }
                                                else
                                                {
                                                    splitSettings = actualSplitSettingsBeforeChange;
                                                }

                                                // A side whose modify fails is skipped, but the info
                                                // is still saved below.
                                                if (floorM.ModifySplit(hss[z], splitSettings, new LayoutSplitOptions(allowCenterForFreeBoth, allowDglrBiggerThenStudSpacing)))
                                                {
                                                    HostSide updatedHost = floorM.HostInfoPersistance.HostSides.Find(x => x.Guid == floorSideGuid);

                                                    if (updatedHost != null)
                                                    {
                                                        if (updatedHost.MainPanels.Any(mp => mp.RecreatePanels))
                                                        {
                                                            // Paths are read each time a side needs rebuilding.
                                                            ConfigPaths pathSettings = HelperUtils.GetConfigPathsSettings(DocH);
                                                            string error = string.Empty;
                                                            FloorCreator.CreateFloorForHostSide(floorM, updatedHost, updatedHost.AppliedSettings,
                                                                pathSettings, splitLineInfo, ref error);
                                                            if (!string.IsNullOrEmpty(error))
                                                            {
                                                                MessageBoxUtilities.ShowMessage1(error, MessageBoxIcon.Warning);
                                                                // A rebuild error shows a warning and returns false
                                                                // at once, leaving later sides and floors untouched.
                                                                return false;
                                                            }
                                                        }
                                                    }

                                                    // restore actual settings
                                                    hss[z].AppliedSettings = actualSplitSettingsBeforeChange;

                                                    // Set only after a successful modify and rebuild; it
                                                    // decides the final result.
                                                    atLeastOneChangeWasMade = true;
                                                }

                                                // Saved after every side, whether or not its modify
                                                // succeeded.
                                                floorM.HostInfoPersistance.SaveInfo(_docH.Doc, floorM.HostModel.HostElement.UniqueId,
                                                    floorM.HostModel.Layer, CurvePersistanceSchema);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (atLeastOneChangeWasMade)
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Opens the floor panel settings dialog, with settings loaded for the document's display
        /// unit system. Returns true only when the dialog returns true; cancel or close gives
        /// false.
        /// </summary>
        internal bool ShowPanelSettings()
        {
            PanelSettings panelSettings = PanelSettings.Open(_docH.Doc.DisplayUnitSystem);

            panelSettings.WindowTitle = Localization.GetString("cShowPanelSettings", "Floor Panel Settings");

            PanelSettingWindow sideFormatWindow = new PanelSettingWindow(_docH, panelSettings, new PanelSettingVisibilitySettings(), false);

            Ga4TrackerHelper.AttachGATrakcingToWindow(sideFormatWindow, false);

            if (sideFormatWindow.ShowDialog() == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the floors to work on through HostSplitMUtils with this manager's own document
        /// container and schemas, then attaches inner support curves to each result; the
        /// InitialHostPreprocessor is passed on unchanged. Returns null or empty as HostSplitMUtils
        /// returns it.
        /// </summary>
        public List<HostSplitM> GetOrPromptToSelectFloor(DocumentContainer docH,
            HostInfoPersistanceSchema infoPersistance, LayoutCurvePersistanceSchema curvePersistanceSchema,
            LayerType layerType, Action<UIDocument, HostObject> InitialHostPreprocessor)
        {
            var floorMs = HostSplitMUtils.GetOrPromptToSelectFloor(_docH, HostInfoPersistance, CurvePersistanceSchema, layerType, InitialHostPreprocessor);

            if (!floorMs.IsNullOrEmptyIList())
            {
                // Runs only for a non-empty list, so a cancelled selection comes back unchanged.
                floorMs.ForEach(fs =>
                {
                    AssignInnerSplitLinesByInnerSupports(fs);
                });
            }

            return floorMs;
        }

        /// <summary>
        /// Reads the support info stored on the host element (or initializes it) and adds each
        /// inner support's split curve to the model's AdditionalInnerSplitCurves, so later splits
        /// also cut along the supports. Any exception is swallowed, and the caller continues
        /// without these curves.
        /// </summary>
        public void AssignInnerSplitLinesByInnerSupports(HostSplitM hostSplitM)
        {
            try
            {
                // GetOrInitFromElement is used here, while the commands use GetInfoFromElement for
                // the info they hand to FloorCreator.
                FloorSupportInfo splitLineInfo = SupportSplit.Persistance.Schemas.PersistanceSchema.GetOrInitFromElement(hostSplitM.HostModel.HostElement);

                // With no inner supports nothing is added.
                if (splitLineInfo != null && !splitLineInfo.InnerSupports.IsNullOrEmptyIList())
                {
                    splitLineInfo.InnerSupports.ForEach(x =>
                    {
                        hostSplitM.AdditionalInnerSplitCurves.Add(x.SplitCurve.Curve);
                    });
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Joins panels that were split along an inner support. For each floor holding a selected
        /// created panel, it finds the first matching side and panel, looks for a contour curve of
        /// that panel lying on an inner support, and joins across it, then saves and rebuilds the
        /// side if needed.
        /// </summary>
        internal bool JoinSplittedPanels()
        {
            bool result = false;
            try
            {
                HasSidePanelPersistance selectionFilter = new HasSidePanelPersistance(BuiltInCategory.OST_Floors);

                List<string> selectedFloorGuids = SelectionUtils.GetSelectedElementsOrPrompt(_docH.UiDoc, selectionFilter,
                    Localization.GetString("messageSelectFloorSidePanel", "Please select floor side panel"))
                    .Select(f => f.UniqueId).ToList();

                if (!selectedFloorGuids.IsNullOrEmptyIList())
                {
                    List<HostInfo> infos = HostInfoPersistance.GetAll(_docH.Doc);

                    if (!infos.IsNullOrEmptyIList())
                    {
                        // Each affected floor is visited once, in the order GetAll returns the
                        // records.
                        foreach (HostInfo hi in infos.Where(hi => hi.HostSides.Any(hs => hs.SidePanels.Any(p => selectedFloorGuids.Any(id => id == p.CreatedElementGUID)))))
                        {
                            Transform hostTransform = null;
                            Floor host = _docH.GetElement(hi.HostGuid, ref hostTransform) as Floor;

                            if (host != null)
                            {
                                HostSplitM floorM = HostSplitM.Create(_docH, host, null, HostInfoPersistance, CurvePersistanceSchema, hostTransform, LayerType.Shell);

                                AssignInnerSplitLinesByInnerSupports(floorM);

                                if (floorM != null)
                                {
                                    // Only the first side with a selected panel is handled per
                                    // floor.
                                    HostSide hostSide =
                                       floorM.HostInfoPersistance.HostSides.Find(x => x.SidePanels.Any(p => selectedFloorGuids.Any(id => id == p.CreatedElementGUID)));

                                    if (hostSide != null)
                                    {
                                        // Only the first selected panel on that side is used to
                                        // find the joining edge.
                                        var panel = hostSide.SidePanels.Find(p => selectedFloorGuids.Any(id => id == p.CreatedElementGUID));
                                        FloorSupportInfo splitLineInfo = PersistanceSchema.GetInfoFromElement(host);

                                        // The edge to join over is the first contour curve that
                                        // IsOnInnerSupport accepts; edges not on a support are
                                        // never joined by this command.
                                        var splitLayoutCurve = panel.AllContourLayoutCurves.Find(x => IsOnInnerSupport(x.ModelCurveCurve, splitLineInfo.InnerSupports));

                                        // Short-circuit: JoinPanelsByEdge runs only when such an
                                        // edge exists.
                                        if (splitLayoutCurve != null && floorM.JoinPanelsByEdge(splitLayoutCurve))
                                        {
                                            // All sides have their lines connected before saving,
                                            // unlike JoinLayoutPanels, which connects only the
                                            // joined side.
                                            floorM.ConnectSameModelLinesToOneBetweenAllSides();

                                            floorM.HostInfoPersistance.SaveInfo(_docH.Doc,
                                                floorM.HostModel.HostElement.UniqueId,
                                                floorM.HostModel.Layer, CurvePersistanceSchema);

                                            // Looked up again by the edge's first side GUID after
                                            // saving, so the recreate check sees the joined
                                            // panels.
                                            hostSide =
                                               floorM.HostInfoPersistance.HostSides.Find(x => x.Guid == splitLayoutCurve.HostSideGuids.FirstOrDefault());

                                            if (hostSide.MainPanels.Any(mp => mp.RecreatePanels))
                                            {
                                                ConfigPaths pathSettings = HelperUtils.GetConfigPathsSettings(DocH);
                                                string error = string.Empty;
                                                FloorCreator.CreateFloorForHostSide(floorM, hostSide,
                                                    hostSide.AppliedSettings, pathSettings, splitLineInfo, ref error);

                                                if (!string.IsNullOrEmpty(error))
                                                {
                                                    MessageBox.ShowMessage1(error, MessageBoxIcon.Warning);
                                                    return false;
                                                }
                                            }

                                            result = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Tests, in plan, whether a panel edge lies along an inner support: both curves are
        /// flattened to Z = 0, at least one end of the edge must lie on the support within 0.001,
        /// and the two directions must be parallel either way. Example: edge (0,0,3)-(0,5,3) and
        /// support (0,-2,0)-(0,10,0) give true; edge (0,0)-(5,0) touches the support at its start
        /// but runs across it, so false. A null or empty support list gives false.
        /// </summary>
        private bool IsOnInnerSupport(Curve modelCurveCurve, List<InnerSupportInfo> innerSupports)
        {
            // horizontal and line which is created by inner support
            if (!innerSupports.IsNullOrEmptyIList())
            {
                // Clone is flattened, so the panel's model curve is not changed.
                Curve clone = modelCurveCurve.Clone().GetHorizontalLineZ0();

                XYZ startPoint = CurveUtils.GetEndPoint(clone, 0);
                XYZ endPoint = CurveUtils.GetEndPoint(clone, 1);

                // The first support that passes both tests ends the search.
                foreach (InnerSupportInfo innerSupport in innerSupports)
                {
                    // Supports without a curve are skipped.
                    if (innerSupport.SplitCurve.Curve != null)
                    {
                        var splitCurve = innerSupport.SplitCurve.Curve.GetHorizontalLineZ0();
                        if (splitCurve.IsOnCurve(startPoint, 0.001) || splitCurve.IsOnCurve(endPoint, 0.001))
                        {
                            // IsVectorsEqualAnySide accepts both equal and opposite directions, so
                            // the edge may run either way along the support.
                            if (splitCurve.GetVectorOfCurve().IsVectorsEqualAnySide(clone.GetVectorOfCurve()))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Prepares a document for layout work: sets the static
        /// LayoutCurve.UseFamilyForLayoutCurves flag from the main settings (with floor defaults),
        /// creates the layout line graphical styles, then loads the layout curve families. A null
        /// container does nothing; family loading errors are ignored, so the styles still exist
        /// when a family fails to load.
        /// </summary>
        internal static void CreateLineStylesForDesigner(DocumentContainer docH)
        {
            if (docH != null)
            {
                // Only the region flag is set here; UseFamilyForPanelLayoutCurves keeps its
                // current value.
                LayoutCurve.UseFamilyForLayoutCurves = new MainLayoutSplitSettingsProvider(docH, new FloorDefaultMainLayoutSplitSettingsProvider(docH)).Provide().UseFamilyForLayoutCurves;
                LayoutCurve.CreateLayoutLinesGraphicalStyles(docH.Doc);

                try
                {
                    LoadLayoutCurveFamily(docH.Doc);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Loads the region and panel layout curve families and stores each family and symbol in
        /// the static fields of LayoutCurve, which all later layout curve creation reads. A family
        /// that cannot be found or loaded leaves both fields for it null.
        /// </summary>
        internal static void LoadLayoutCurveFamily(Document doc)
        {
            Family family = null;
            FamilySymbol symbol = null;

            // The same out variables are reused for the panel pair; the region results are copied
            // to LayoutCurve before the second call overwrites them.
            LoadCurveFamilyAndSymbol(doc, LayoutCurve.FamilyName_RegionLayoutCurve, LayoutCurve.SymbolName_RegionLayoutCurve,
                out family, out symbol);

            LayoutCurve.RegionLayoutCurveFamily = family;
            LayoutCurve.RegionLayoutCurveSymbol = symbol;

            LoadCurveFamilyAndSymbol(doc, LayoutCurve.FamilyName_PanelLayoutCurve, LayoutCurve.SymbolName_PanelLayoutCurve,
                out family, out symbol);

            LayoutCurve.PanelLayoutCurveFamily = family;
            LayoutCurve.PanelLayoutCurveSymbol = symbol;
        }

        /// <summary>
        /// Finds or loads one family and its symbol in three steps: a family in the document named
        /// like the file without ".rfa", then one named like the symbol, then loading the file from
        /// the component library. Example: "Curve.rfa" with symbol "Line" first looks for family
        /// "Curve", then "Line", then loads "Curve.rfa". Both outputs are null when no family is
        /// found.
        /// </summary>
        internal static void LoadCurveFamilyAndSymbol(Document doc, string familyNameRfa, string symbolName,
            out Family family, out FamilySymbol symbol)
        {
            Family wCurveFamily = null;
            FamilySymbol wCurveSymbol = null;

            // Replace removes every ".rfa" in the name, not just a trailing one.
            wCurveFamily = CollectorUtils.GetFamilyByName(doc, familyNameRfa.Replace(".rfa", ""));
            if (wCurveFamily == null)
            {
                wCurveFamily = CollectorUtils.GetFamilyByName(doc, symbolName);
            }

            if (wCurveFamily == null)
            {
                // The file path is the component library root, then the library folder for the
                // document's unit system, then the file name.
                string layoutCurvePath = Path.Combine(
                    ConfigAppDomain.GetComponentLibaryPath(),
                    LibraryUtilities.GetLibraryName(doc.DisplayUnitSystem),
                    familyNameRfa);

                LoadFamilyResult loadFamilyResult = new LoadFamilyResult();
                wCurveFamily = AlvoNo.ElementExtentions.FamilyLoaderUtilities.LoadFamily(doc, layoutCurvePath, false,
                    ref loadFamilyResult, ConfigAppDomain.GetComponentDisplayName(), true);
            }

            // The symbol is looked up only when a family was found or loaded; a symbol name the
            // family lacks leaves the family set and the symbol null.
            if (wCurveFamily != null)
            {
                wCurveSymbol = wCurveFamily.GetSymbol(symbolName);
            }

            family = wCurveFamily;
            symbol = wCurveSymbol;
        }
    }
}
