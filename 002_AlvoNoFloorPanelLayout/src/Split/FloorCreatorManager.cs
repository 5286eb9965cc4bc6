/*
 * Turns the side panels of a split floor layout into separate Revit floor elements, and later
 * rebuilds them with new panel settings, swaps the hole in one of them, or deletes them. Each
 * creation path gathers settings for a host side or main panel, fills one FloorInfo per side panel
 * and passes it to CreateFloorFromPanel(FloorInfo, ...). That method builds the slab, cuts
 * openings, and sets cantilevers, base offset, span direction and shared parameters before asking
 * the hole inserter for a hole. In the creation paths the returned holes are moved together
 * afterwards by CorrectInsertedHolesPosition, and host info is saved once floors exist. The static
 * helpers derive cantilever offsets from frame sides, supports and neighbouring panels.
 */
using Ac.Mui;
using Localization = Ac.Mui.Localization;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using AlvoNo.Common.DTO;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.ElementUtils.CopyUtils;
using AlvoNo.FloorPanelLayout.Common;
using AlvoNo.FloorPanelLayout.Functions;
using AlvoNo.FloorPanelLayout.Helpers;
using AlvoNo.FloorPanelLayout.Split.Enums;
using AlvoNo.FloorPanelLayout.Split.Models;
using AlvoNo.FloorPanelLayout.Split.SupportSplit;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance.Schemas;
using AlvoNo.FloorPanelLayout.View.Panel;
using AlvoNo.Geometry;
using AlvoNo.Geometry.Analyzers;
using AlvoNo.Geometry.Comparers;
using AlvoNo.Geometry.Extensions;
using AlvoNo.GeometryAnalyzer.HostModel;
using AlvoNo.GeometryAnalyzer.Models;
using AlvoNo.Licensing;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.SplitExtentions.Enums;
using AlvoNo.SplitExtentions.Models;
using AlvoNo.SplitExtentions.Persistance;
using AlvoNo.SplitExtentions.Persistance.Providers.FloorHost;
using AlvoNo.SplitExtentions.Persistance.Schemas;
using AlvoNo.SplitExtentions.Selection;
using AlvoNo.SplitExtentions.Selection.SelectionFilters;
using AlvoNo.SplitExtentions.Utilities;
using AlvoNo.Utilities;
using AlvoNo.Utilities.Extensions;
using AlvoNo.Wpf.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;


namespace AlvoNo.FloorPanelLayout.Split
{
    /// <summary>
    /// Its instance state is the document wrapper, the two persistence schemas, and the settings
    /// and hole-inserter objects built from the wrapper; the static helpers below use none of it
    /// and take everything as arguments.
    /// </summary>
    internal class FloorCreatorManager
    {
        /// <summary>
        /// Document wrapper used for element lookups, selection, transactions and regeneration; the
        /// settings repository and hole inserter are built from it, so both constructors assign it
        /// first.
        /// </summary>
        private DocumentContainer _docH;
        /// <summary>
        /// Creates the hole for a panel floor; its result carries the hole and a Translation, which
        /// this class applies afterwards in CorrectInsertedHolesPosition or at the end of
        /// InsertHole.
        /// </summary>
        private IHoleInserter _holeInserter;
        /// <summary>
        /// Settings source read only by CreateAllPanels, which takes the layout layer from its main
        /// split settings and passes it to the floor selection helper.
        /// </summary>
        private HostLayoutSplitSettings _splitSettingsRepository;

        /// <summary>
        /// Exposes _docH; only this class can replace it.
        /// </summary>
        public DocumentContainer DocH
        {
            get
            {
                return _docH;
            }
            private set
            {
                _docH = value;
            }
        }
        /// <summary>
        /// Schema for layout curves; it is passed to HostSplitM.Create, to layout curve selection
        /// and to every SaveInfo call, so all reads and writes of layout data here go through this
        /// one schema.
        /// </summary>
        public SplitExtentions.Persistance.Schemas.LayoutCurvePersistanceSchema CurvePersistanceSchema { get; set; }
        /// <summary>
        /// Schema under which host layout info (host sides, main panels, side panels and the GUID
        /// of each created floor) is read by GetAll and saved back; ModifyCreatedPanels and
        /// InsertHole search it for the selected floor's UniqueId.
        /// </summary>
        public HostInfoPersistanceSchema HostInfoPersistance { get; set; }

        /// <summary>
        /// Uses the caller's wrapper and schemas, then builds the settings repository and hole
        /// inserter; the field is assigned before either is built because both take it.
        /// </summary>
        internal FloorCreatorManager(DocumentContainer docH, SplitExtentions.Persistance.Schemas.LayoutCurvePersistanceSchema curvePersistanceSchema, HostInfoPersistanceSchema hostInfoPersistance)
        {
            this._docH = docH;
            this.CurvePersistanceSchema = curvePersistanceSchema;
            this.HostInfoPersistance = hostInfoPersistance;

            _splitSettingsRepository = new FloorSplitSettingFactory(_docH).Provide();
            _holeInserter = new HoleInserter(_docH);


        }
        /// <summary>
        /// Builds its own wrapper from the running application plus the default panel layout curve
        /// schema, and fixes the host info schema's GUID, name, documentation and field name; these
        /// values identify the schema used to store and read host info.
        /// </summary>
        internal FloorCreatorManager(UIApplication uiApp)
        {
            this._docH = new DocumentContainer(uiApp, false, true);
            this.CurvePersistanceSchema = SplitExtentions.Persistance.Schemas.LayoutCurvePersistanceSchema.CreatePanelingLayoutCurveDataSchema();
            this.HostInfoPersistance = new HostInfoPersistanceSchema()
            {
                SchemaGuid = new Guid("F3E2A689-E40C-4D19-B0EC-1411F343E249"),
                SchemaName = "Tools4Revit_FloorLayoutInfo",
                Documentation = "Schema for Floor Layout Information.",
                FieldName = "FloorLayoutInfo"
            };

            _splitSettingsRepository = new FloorSplitSettingFactory(_docH).Provide();
            _holeInserter = new HoleInserter(_docH);
        }

        /// <summary>
        /// Creates one floor per side panel of a single main panel with the given settings and
        /// returns true if at least one was made. It returns false as soon as the hole family is
        /// missing or CreateFloorFromPanel reports an error; on that early exit the holes already
        /// inserted are not moved and host info is not saved. Otherwise the holes are moved
        /// together and host info is saved when something was created.
        /// </summary>
        public bool CreateFloorForMainPanel(HostSplitM hostM, HostSide hostSide, MainPanel mp, HostLayoutSplitSettings splitSettings, ConfigPaths pathSettings, FloorSupportInfo floorSupportInfo, ref string error)
        {
            bool createdFloor = false;
            // Stored on the main panel before any floor is made, so the host info saved at the end
            // holds the settings these floors were built with.
            mp.AppliedSettings = splitSettings;

            // Target panel width: CreateFloorFromPanel compares each panel's measured size with it
            // to choose the precast or cast-in-place type and to skip narrow end panels.
            double studSpacing = FloorSplitManager.GetSpacingBySettings(splitSettings.PanelSplit.StudSpacingType, splitSettings.PanelSplit.MaxStudSpacing, splitSettings.PanelSplit.StudSpacing);
            FamilySymbol holeSymbol = FloorPanelLayout.Functions.InsertVoidSpacing.GetHoleSymbol(_docH.Doc, splitSettings.PanelsConfig.InsertHoles, splitSettings.PanelsConfig.HoleType, pathSettings.GetPath());
            // Holes were requested with a named type that could not be resolved, so nothing is
            // created. With holes switched off or an empty type name, a null symbol is accepted
            // and passed on.
            if (holeSymbol == null && splitSettings.PanelsConfig.InsertHoles && !string.IsNullOrEmpty(splitSettings.PanelsConfig.HoleType))
            {
                return false;
            }

            // Precast and cast-in-place types named in the settings; either may be missing, and
            // CreateFloorFromPanel then falls back to the host floor's own type.
            var floorTypeInfo = FloorTypeInfo.GetFloorTypeInfo(_docH.Doc, splitSettings.PanelsConfig.PrecastFloorType, splitSettings.PanelsConfig.CastInPlaceFloorType);
            // Cantilever settings and shared parameter names are built once here and shared by
            // every panel floor of this main panel.
            ConcreteCantileverSettings cantileverSettings = GetConcreteCantileverSettings(splitSettings.PanelsConfig);
            SharedParameterInfo sharedParameterInfo = SharedParameterInfo.GetSharedParameterInfoBySettings(splitSettings.PanelsConfig);

            // Hole moves are deferred until all panels of the main panel exist, then done in one
            // step.
            List<InsertedHoleResult> insertedHoles = new List<InsertedHoleResult>();
            foreach (SidePanel panel in mp.SidePanels)
            {
                FloorInfo floorInfo = new FloorInfo()
                {
                    HostM = hostM,
                    HostSide = hostSide,
                    Panel = panel,
                    StudSpacingType = splitSettings.PanelSplit.StudSpacingType,
                    Spacing = studSpacing,
                    Offset = splitSettings.PanelSplit.Spacing,
                    SharedParameterInfo = sharedParameterInfo,
                    HeightOffsetFromLevel = splitSettings.PanelsConfig.HeightOffsetFromLevel,
                    HoleSymbol = holeSymbol,
                    FloorTypeInfo = floorTypeInfo,
                    CantileverSettings = cantileverSettings,
                    FloorSupportInfo = floorSupportInfo,
                    SetSpanDirectionByLength = splitSettings.PanelsConfig.SetSpanDirectionByLength
                };

                InsertedHoleResult insertedHole = null;
                // False with an empty error means the panel was skipped, for example because it
                // already has a live floor, has no matching host face, or is an end panel as
                // narrow as the offset; the loop then goes on.
                if (CreateFloorFromPanel(floorInfo, ref insertedHole, ref error))
                {
                    if (insertedHole != null)
                    {
                        insertedHoles.Add(insertedHole);
                    }
                    createdFloor = true;
                }
                // error is passed by ref and shared across the loop, so a message set by any panel
                // ends the whole method; floors made before it are not removed here.
                if (!string.IsNullOrEmpty(error))
                {
                    return false;
                }
            }

            // Runs even when nothing was created; an empty list does nothing there.
            CorrectInsertedHolesPosition(insertedHoles);

            if (createdFloor)
            {
                // A run that created nothing leaves the stored host info untouched.
                hostM.HostInfoPersistance.SaveInfo(_docH.Doc, hostM.HostModel.HostElement.UniqueId, hostM.HostModel.Layer, this.CurvePersistanceSchema);
            }

            return createdFloor;
        }

        /// <summary>
        /// Applies each hole's Translation in one pass. A transaction that is already running is
        /// committed first, and a new one is started under its name, or under the localized
        /// insert-holes name when none was running. The moves therefore happen after the floor
        /// creation has been committed. No commit follows the moves in this method.
        /// </summary>
        private void CorrectInsertedHolesPosition(List<InsertedHoleResult> insertedHoles)
        {
            if (!CollectionUtils.IsNullOrEmptyIList(insertedHoles))
            {
                string transactionName = Localization.GetString("cInserHoles");
                if (_docH.Transaction.GetStatus() == TransactionStatus.Started)
                {
                    transactionName = _docH.Transaction.GetName();
                    _docH.CommitTransaction(false, false);
                }
                _docH.StartTransaction(transactionName);
                // Each hole is moved by its own translation vector; a null or empty list skips the
                // whole block, so no transaction is touched.
                insertedHoles.ForEach(insertedHole => ElementUtils.TransformationUtils.Move(_docH.Doc, insertedHole.Hole, insertedHole.Translation));
            }
        }

        /// <summary>
        /// Command entry that creates floors either for one picked side or for all panels of the
        /// chosen floors. Both paths return false whenever they set error, so any error reaches the
        /// warning box; enum values other than the two handled leave the result false and show
        /// nothing.
        /// </summary>
        internal bool CreateFloorFromPanel(CreateForType creationType)
        {
            bool createdFloor = false;
            string error = null;
            switch (creationType)
            {
                case CreateForType.SidePanel:
                    createdFloor = CreateFloorPanelsForSide(ref error);
                    break;
                case CreateForType.AllPanels:
                    createdFloor = CreateAllPanels(ref error);
                    break;
            }

            if (!createdFloor && !string.IsNullOrEmpty(error))
            {
                AlvoNo.Revit.Extentions.Utilities.MessageBoxUtilities.ShowMessage1(error, MessageBoxIcon.Warning, true);
            }
            return createdFloor;
        }

        /// <summary>
        /// Creates floors for every main panel of one host side, chosen by picking a layout curve.
        /// The curve's HostGuid resolves the floor, with a transform when the floor sits in another
        /// document. The host model is rebuilt from that floor, and the side is the one whose Guid
        /// equals the curve's first host side GUID. Panel settings opened with PanelSettings.Open
        /// are applied to all main panels of that side.
        /// </summary>
        private bool CreateFloorPanelsForSide(ref string error)
        {
            try
            {
                LayoutCurve splitLayoutCurve = LayoutCurveSelectionManager.GetLayoutCurve(_docH.Doc, this.CurvePersistanceSchema,
                    new ProfileLayoutCurveSelectionFilterForSingleSide(this.CurvePersistanceSchema),
                    Localization.GetString("messageSelectLayoutCurveForToAllignFloorSideSplits", "Please select layout curve defining floor side"));
                if (splitLayoutCurve != null)
                {
                    var pathSettings = HelperUtils.GetConfigPathsSettings(DocH);
                    Transform transform = null;
                    var floor = _docH.GetElement(splitLayoutCurve.HostGuid, ref transform) as Floor;
                    if (floor != null)
                    {
                        // CreateFloorFromPanel later searches HostAllFaces of this model for each
                        // panel's face.
                        var hostModel = HostSplitM.Create(_docH, floor, null, this.HostInfoPersistance, this.CurvePersistanceSchema, transform, LayerType.Structural, AllFacesProvider: true, showError: true);
                        // Support info stored on the floor; when it is null, the support stage of
                        // the cantilever calculation is skipped and general defaults apply.
                        var floorSupportInfo = AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance.Schemas.PersistanceSchema.GetInfoFromElement(floor);

                        if (hostModel != null)
                        {
                            // Only the first GUID in the curve's HostSideGuids is used to pick the
                            // side.
                            SplitExtentions.Models.HostSide hostSide = hostModel.HostInfoPersistance.HostSides.Find(x => x.Guid == splitLayoutCurve.HostSideGuids.FirstOrDefault());
                            if (hostSide != null && !CollectionUtils.IsNullOrEmptyIList(hostSide.MainPanels))
                            {
                                HostLayoutSplitSettings applyingSettings = null;

                                PanelSettings panelSettings = PanelSettings.Open(DocH.Doc.DisplayUnitSystem);
                                // The first main panel's stored settings serve as the base for the
                                // whole side; the side's own settings are used only when this
                                // check finds no main panels.
                                if (!CollectionUtils.IsNullOrEmpty(hostSide.MainPanels))
                                {
                                    applyingSettings = hostSide.MainPanels.First().AppliedSettings;
                                }
                                else
                                {
                                    applyingSettings = hostSide.AppliedSettings;
                                }
                                // PanelsConfig is replaced on that settings object, and the same
                                // object is then assigned to every main panel below, so all of
                                // them end up referencing one settings instance.
                                applyingSettings.PanelsConfig = panelSettings;

                                bool createdFloor = false;

                                List<InsertedHoleResult> insertedHoles = new List<InsertedHoleResult>();

                                foreach (var mainPanel in hostSide.MainPanels)
                                {
                                    // Success is tracked per main panel so that host info is saved
                                    // after each main panel that produced a floor, while
                                    // createdFloor reports success for the whole side.
                                    bool createdPanel = false;

                                    mainPanel.AppliedSettings = applyingSettings;

                                    double studSpacing = FloorSplitManager.GetSpacingBySettings(applyingSettings.PanelSplit.StudSpacingType, applyingSettings.PanelSplit.MaxStudSpacing, applyingSettings.PanelSplit.StudSpacing);
                                    FamilySymbol holeSymbol = FloorPanelLayout.Functions.InsertVoidSpacing.GetHoleSymbol(_docH.Doc, applyingSettings.PanelsConfig.InsertHoles, applyingSettings.PanelsConfig.HoleType, pathSettings.GetPath());
                                    if (holeSymbol == null && applyingSettings.PanelsConfig.InsertHoles && !string.IsNullOrEmpty(applyingSettings.PanelsConfig.HoleType))
                                    {
                                        return false;
                                    }

                                    var floorTypeInfo = FloorTypeInfo.GetFloorTypeInfo(_docH.Doc, applyingSettings.PanelsConfig.PrecastFloorType, applyingSettings.PanelsConfig.CastInPlaceFloorType);
                                    ConcreteCantileverSettings cantileverSettings = GetConcreteCantileverSettings(applyingSettings.PanelsConfig);
                                    SharedParameterInfo sharedParameterInfo = SharedParameterInfo.GetSharedParameterInfoBySettings(applyingSettings.PanelsConfig);

                                    foreach (var panel in mainPanel.SidePanels)
                                    {
                                        // Only this path fills MainSidePanel; the other FloorInfo
                                        // builders in this class leave it unset, which changes
                                        // what GetActualLRV, IsFirst and IsLast receive inside
                                        // CreateFloorFromPanel.
                                        FloorInfo floorInfo = new FloorInfo()
                                        {
                                            HostM = hostModel,
                                            HostSide = hostSide,
                                            MainSidePanel = mainPanel,
                                            Panel = panel,
                                            StudSpacingType = applyingSettings.PanelSplit.StudSpacingType,
                                            Spacing = studSpacing,
                                            Offset = applyingSettings.PanelSplit.Spacing,
                                            SharedParameterInfo = sharedParameterInfo,
                                            HeightOffsetFromLevel = applyingSettings.PanelsConfig.HeightOffsetFromLevel,
                                            HoleSymbol = holeSymbol,
                                            FloorTypeInfo = floorTypeInfo,
                                            CantileverSettings = cantileverSettings,
                                            FloorSupportInfo = floorSupportInfo,
                                            SetSpanDirectionByLength = applyingSettings.PanelsConfig.SetSpanDirectionByLength
                                        };

                                        InsertedHoleResult insertedHole = null;
                                        if (CreateFloorFromPanel(floorInfo, ref insertedHole, ref error))
                                        {
                                            if (insertedHole != null)
                                            {
                                                insertedHoles.Add(insertedHole);
                                            }
                                            createdPanel = true;
                                        }
                                        // An error from any panel returns false at once, before
                                        // holes are moved or the current main panel is saved.
                                        if (!string.IsNullOrEmpty(error))
                                        {
                                            return false;
                                        }
                                    }
                                    if (createdPanel)
                                    {
                                        hostModel.HostInfoPersistance.SaveInfo(_docH.Doc, hostModel.HostModel.HostElement.UniqueId, hostModel.HostModel.Layer, this.CurvePersistanceSchema);
                                        createdFloor = true;
                                    }
                                }
                                // Holes from every main panel of the side are moved together once
                                // all of them are done.
                                CorrectInsertedHolesPosition(insertedHoles);
                                return createdFloor;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            // Reached when nothing is picked, the host is not a floor, the side is not found, or
            // an exception was thrown; the catch does not set error, so none of these cases shows
            // a warning.
            return false;
        }



        /// <summary>
        /// Creates floors for all panels of every host returned by the floor selection helper.
        /// Panel settings are opened once and written into the stored settings of each host side
        /// and main panel, and the floors are built from the side's settings. For each host, holes
        /// are collected, then moved, and host info is saved when that host got at least one floor.
        /// Any error or missing hole family returns false at once; exceptions are caught and also
        /// give false.
        /// </summary>
        internal bool CreateAllPanels(ref string error)
        {
            try
            {
                // Only the layout layer is taken from the main split settings, and it is passed to
                // the helper that returns the hosts.
                MainLayoutSplitSettings mainSplitSettings = _splitSettingsRepository.MainSplitSettingsProvider.Provide();
                // Opened once and shared by reference by every side and main panel processed
                // below.
                var panelSettings = PanelSettings.Open(_docH.DisplayUnitSystem);

                List<HostSplitM> hosts = HostSplitMUtils.GetOrPromptToSelectFloor(_docH, this.HostInfoPersistance, this.CurvePersistanceSchema, mainSplitSettings.LayoutLayer);
                bool createdFloor = false;
                if (!CollectionUtils.IsNullOrEmptyIList(hosts))
                {
                    ConfigPaths pathSettings = HelperUtils.GetConfigPathsSettings(DocH);
                    for (int i = 0; i < hosts.Count; i++)
                    {
                        // Hosts without stored info or without host sides are skipped without a
                        // message.
                        if (hosts[i].HostInfoPersistance != null && !CollectionUtils.IsNullOrEmptyIList(hosts[i].HostInfoPersistance.HostSides))
                        {
                            bool createdInHost = false;

                            // Support info is read from the host element once per host and shared
                            // by all its panels; a null value disables the support stage of the
                            // cantilever calculation.
                            var floorSupportInfo = AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance.Schemas.PersistanceSchema.GetInfoFromElement(hosts[i].HostModel.HostElement);

                            List<InsertedHoleResult> insertedHoles = new List<InsertedHoleResult>();

                            foreach (var hostSide in hosts[i].HostInfoPersistance.HostSides)
                            {
                                if (hostSide != null && !CollectionUtils.IsNullOrEmptyIList(hostSide.MainPanels))
                                {
                                    // The side's PanelsConfig is overwritten before
                                    // applyingSettings is read, so the hole type, floor types,
                                    // height offset and shared parameter names below come from the
                                    // newly opened panel settings, while PanelSplit values stay as
                                    // stored.
                                    hostSide.AppliedSettings.PanelsConfig = panelSettings;
                                    HostLayoutSplitSettings applyingSettings = hostSide.AppliedSettings;
                                    double studSpacing = FloorSplitManager.GetSpacingBySettings(applyingSettings.PanelSplit.StudSpacingType, applyingSettings.PanelSplit.MaxStudSpacing, applyingSettings.PanelSplit.StudSpacing);
                                    FamilySymbol holeSymbol = FloorPanelLayout.Functions.InsertVoidSpacing.GetHoleSymbol(DocH.Doc, applyingSettings.PanelsConfig.InsertHoles, applyingSettings.PanelsConfig.HoleType, pathSettings.GetPath());
                                    if (holeSymbol == null && applyingSettings.PanelsConfig.InsertHoles && !string.IsNullOrEmpty(applyingSettings.PanelsConfig.HoleType))
                                    {
                                        return false;
                                    }

                                    var floorTypeInfo = FloorTypeInfo.GetFloorTypeInfo(_docH.Doc, applyingSettings.PanelsConfig.PrecastFloorType, applyingSettings.PanelsConfig.CastInPlaceFloorType);
                                    SharedParameterInfo sharedParameterInfo = SharedParameterInfo.GetSharedParameterInfoBySettings(applyingSettings.PanelsConfig);

                                    foreach (var mainPanel in hostSide.MainPanels)
                                    {
                                        // The main panel's own stored settings get the same panel
                                        // config, but the floors of this main panel are still
                                        // built from the side's settings.
                                        mainPanel.AppliedSettings.PanelsConfig = panelSettings;
                                        // Recomputed per main panel from the side's panel config,
                                        // which is the same object for every main panel here.
                                        ConcreteCantileverSettings cantileverSettings = GetConcreteCantileverSettings(applyingSettings.PanelsConfig);
                                        foreach (var panel in mainPanel.SidePanels)
                                        {
                                            FloorInfo floorInfo = new FloorInfo()
                                            {
                                                HostM = hosts[i],
                                                HostSide = hostSide,
                                                Panel = panel,
                                                StudSpacingType = applyingSettings.PanelSplit.StudSpacingType,
                                                Spacing = studSpacing,
                                                Offset = applyingSettings.PanelSplit.Spacing,
                                                SharedParameterInfo = sharedParameterInfo,
                                                HeightOffsetFromLevel = applyingSettings.PanelsConfig.HeightOffsetFromLevel,
                                                HoleSymbol = holeSymbol,
                                                FloorTypeInfo = floorTypeInfo,
                                                CantileverSettings = cantileverSettings,
                                                FloorSupportInfo = floorSupportInfo,
                                                SetSpanDirectionByLength = applyingSettings.PanelsConfig.SetSpanDirectionByLength
                                            };

                                            InsertedHoleResult insertedHole = null;
                                            if (CreateFloorFromPanel(floorInfo, ref insertedHole, ref error))
                                            {
                                                if (insertedHole != null)
                                                {
                                                    insertedHoles.Add(insertedHole);
                                                }
                                                createdFloor = true;
                                                createdInHost = true;
                                            }
                                            if (!string.IsNullOrEmpty(error))
                                            {
                                                // Returning here skips the hole moves and the save
                                                // for the current host; hosts finished earlier were
                                                // already saved.
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                            // Holes are moved per host rather than once for all hosts, and only
                            // for hosts where a floor was made.
                            if (createdInHost)
                            {
                                CorrectInsertedHolesPosition(insertedHoles);
                                hosts[i].HostInfoPersistance.SaveInfo(_docH.Doc, hosts[i].HostModel.HostElement.UniqueId, hosts[i].HostModel.Layer, this.CurvePersistanceSchema);
                            }
                        }
                    }
                    // True if any host got a floor; this return is reached only when the helper
                    // returned hosts.
                    return createdFloor;
                }
            }
            catch
            {
            }
            return false;
        }


        /// <summary>
        /// Creates floors for every main panel of one host side using one given settings object,
        /// which is stored on each main panel. Like CreateFloorForMainPanel, it returns false
        /// immediately on a missing hole family or an error. Otherwise it moves all holes of the
        /// side at once and saves host info when a floor was made.
        /// </summary>
        public bool CreateFloorForHostSide(HostSplitM hostM, HostSide hostSide, HostLayoutSplitSettings splitSettings, ConfigPaths pathSettings, FloorSupportInfo floorSupportInfo, ref string error)
        {
            bool createdFloor = false;
            if (!CollectionUtils.IsNullOrEmptyIList(hostSide.MainPanels))
            {
                List<InsertedHoleResult> insertedHoles = new List<InsertedHoleResult>();
                foreach (var mainPanel in hostSide.MainPanels)
                {
                    // Every main panel gets the same settings instance.
                    mainPanel.AppliedSettings = splitSettings;

                    double studSpacing = FloorSplitManager.GetSpacingBySettings(splitSettings.PanelSplit.StudSpacingType, splitSettings.PanelSplit.MaxStudSpacing, splitSettings.PanelSplit.StudSpacing);
                    FamilySymbol holeSymbol = FloorPanelLayout.Functions.InsertVoidSpacing.GetHoleSymbol(_docH.Doc, splitSettings.PanelsConfig.InsertHoles, splitSettings.PanelsConfig.HoleType, pathSettings.GetPath());
                    if (holeSymbol == null && splitSettings.PanelsConfig.InsertHoles && !string.IsNullOrEmpty(splitSettings.PanelsConfig.HoleType))
                    {
                        return false;
                    }

                    var floorTypeInfo = FloorTypeInfo.GetFloorTypeInfo(_docH.Doc, splitSettings.PanelsConfig.PrecastFloorType, splitSettings.PanelsConfig.CastInPlaceFloorType);
                    ConcreteCantileverSettings cantileverSettings = GetConcreteCantileverSettings(splitSettings.PanelsConfig);
                    SharedParameterInfo sharedParameterInfo = SharedParameterInfo.GetSharedParameterInfoBySettings(splitSettings.PanelsConfig);

                    foreach (var panel in mainPanel.SidePanels)
                    {
                        FloorInfo floorInfo = new FloorInfo()
                        {
                            HostM = hostM,
                            HostSide = hostSide,
                            Panel = panel,
                            StudSpacingType = splitSettings.PanelSplit.StudSpacingType,
                            Spacing = studSpacing,
                            Offset = splitSettings.PanelSplit.Spacing,
                            SharedParameterInfo = sharedParameterInfo,
                            HeightOffsetFromLevel = splitSettings.PanelsConfig.HeightOffsetFromLevel,
                            HoleSymbol = holeSymbol,
                            FloorTypeInfo = floorTypeInfo,
                            CantileverSettings = cantileverSettings,
                            FloorSupportInfo = floorSupportInfo,
                            SetSpanDirectionByLength = splitSettings.PanelsConfig.SetSpanDirectionByLength
                        };

                        InsertedHoleResult insertedHole = null;
                        if (CreateFloorFromPanel(floorInfo, ref insertedHole, ref error))
                        {
                            if (insertedHole != null)
                            {
                                insertedHoles.Add(insertedHole);
                            }
                            createdFloor = true;
                        }
                        if (!string.IsNullOrEmpty(error))
                        {
                            return false;
                        }
                    }
                }
                // Only reached when the side has main panels; a side without any creates nothing
                // and returns false.
                CorrectInsertedHolesPosition(insertedHoles);
            }

            if (createdFloor)
            {
                hostM.HostInfoPersistance.SaveInfo(_docH.Doc, hostM.HostModel.HostElement.UniqueId, hostM.HostModel.Layer, this.CurvePersistanceSchema);
            }
            return createdFloor;
        }

        /// <summary>
        /// Builds the floor for one side panel and returns true only when the floor exists and the
        /// hole inserter reported no error. It checks that the panel needs a floor, finds its host
        /// face, builds and measures the outer loop, and picks the level and floor type. It then
        /// creates a flat or sloped slab, cuts openings, and sets cantilevers, base offset, span
        /// direction, the panel's CreatedElementGUID, shared parameters and the hole. Any exception
        /// puts its message into error, and every caller stops on that.
        /// </summary>
        public bool CreateFloorFromPanel(FloorInfo floorInfo, ref InsertedHoleResult insertedHole, ref string error)
        {
            try
            {
                // A panel is built only when it has no recorded element or its recorded element no
                // longer exists; a panel with a live floor returns false without error, so running
                // a command again skips it.
                if (floorInfo.Panel != null && (string.IsNullOrWhiteSpace(floorInfo.Panel.CreatedElementGUID) || CollectorUtils.GetElement(_docH.Doc, floorInfo.Panel.CreatedElementGUID) == null))
                {
                    if (floorInfo.HostSide != null)
                    {
                        // The host face is matched by the panel's HostSideGUID; its vectors orient
                        // the loop, give the slope and set the span direction.
                        var floorFaceM = floorInfo.HostM.HostModel.HostAllFaces.Find(x => x.Guid == floorInfo.Panel.HostSideGUID);
                        if (floorFaceM != null)
                        {
                            // The outer loop, without inner-loop curves, is oriented by the face
                            // normal; it becomes the slab boundary and the input for cantilevers.
                            var outerLoopCurves = GetPanelOuterLoop(floorInfo.Panel, floorFaceM.FaceVectors.Normal);
                            // Inner loop curves are kept apart; after creation they are cut as one
                            // vertical opening.
                            var innerLoopCurves = floorInfo.Panel.AllInnerLoopCurves.Select(c => (Curve)c.ModelCurveCurve).ToList();
                            // Panel size measured with the panel's actual LRV vector; this is the
                            // width compared with Spacing and Offset below, and it is passed on as
                            // panelWidth to the cantilever helpers.
                            double profileHeight = ProfileUtils.GetProfileDimensionSize(floorInfo.GetActualLRV(floorInfo.MainSidePanel), outerLoopCurves);

                            // With a spacing type other than Divide, a first or last panel of the
                            // side whose width equals Offset is not built, provided 0 < Offset <
                            // Spacing. For example, with Spacing 1.2 and Offset 0.3, an end panel
                            // measuring 0.3 returns false without error, while a middle panel of
                            // 0.3 is still built.
                            if (floorInfo.StudSpacingType != SpacingType.Divide)
                            {
                                if (floorInfo.HostSide.IsFirst(floorInfo.MainSidePanel, floorInfo.Panel.GUID)
                                     || floorInfo.HostSide.IsLast(floorInfo.MainSidePanel, floorInfo.Panel.GUID))
                                {
                                    double modulus = floorInfo.Offset;
                                    if (!DoubleUtilities.IsLessOrEqual(modulus, 0) && !DoubleUtilities.IsMoreOrEqual(modulus, floorInfo.Spacing))
                                    {
                                        if (DoubleUtilities.IsDoublesEqual(profileHeight, modulus))
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }

                            // The sorted profile is only tested for null here; a panel whose
                            // layout curves give no profile is skipped without error.
                            var clockwiseSortedProfileLoop = ProfileByVectorsAnalyzer.GetProfileByVectors(floorInfo.Panel.LayoutProfileCurves, PlaneUtils.NewPlane(floorFaceM.FaceVectors.Normal, floorFaceM.FaceVectors.Normal), floorFaceM.FaceVectors.GetPV(floorFaceM.FaceVectors.Normal));

                            if (clockwiseSortedProfileLoop != null)
                            {
                                Level hostLevel = floorInfo.HostM.HostModel.HostElement.GetLevelByElementInfoCS() as Level;
                                var hostFloor = floorInfo.HostM.HostModel.HostElement as Floor;
                                // The host element is taken to be a Floor; its type is the
                                // fallback when a configured type is missing.
                                var hostFloorType = hostFloor.FloorType;

                                Level levelForFloor = hostLevel;

                                // For a host in a linked document, the floor goes on the current
                                // document's level found from the host level's elevation. A floor
                                // type of the same name is taken from the current document, or
                                // copied into it from the host's document.
                                if (floorInfo.HostM.HostModel.HostElement.IsElementLinked(_docH.Doc))
                                {
                                    levelForFloor = LevelUtils.GetLevelByElevationOrNearest(hostLevel.Elevation, true, _docH.Doc);
                                    var floorTypes = CollectorUtils.GetElementTypesOfClass(_docH.Doc, typeof(FloorType));
                                    // Types are compared by name only; an existing same-named type
                                    // in the current document is used as it is.
                                    if (CollectionUtils.IsNullOrEmptyIList(floorTypes) || !floorTypes.Any(x => x.Name == hostFloorType.Name))
                                    {
                                        CopyPasteOptions options = new CopyPasteOptions();

                                        // solves problem with duplicating levels
                                        options.SetDuplicateTypeNamesHandler(new HideAndAcceptDuplicateTypeNamesHandler());



                                        // Copies the host floor type across documents with the
                                        // identity transform; the first returned id is taken as
                                        // the copied type.
                                        ICollection<ElementId> copiedLevelIds = ElementTransformUtils.CopyElements(floorInfo.HostM.HostModel.HostElement.Document, new List<ElementId>() { hostFloorType.Id }, _docH.Doc, Transform.Identity, options);
                                        hostFloorType = CollectorUtils.GetElement(_docH.Doc, copiedLevelIds.FirstOrDefault()) as FloorType;
                                    }
                                    else
                                    {
                                        hostFloorType = floorTypes.Find(x => x.Name == hostFloorType.Name) as FloorType;
                                    }
                                }

                                // Stops without error when no floor type could be resolved.
                                if (hostFloorType != null)
                                {
                                    FloorType selectedInsertedFloor = null;
                                    FamilySymbol selectedInsertedFamilySymbol = null;
                                    // Full-width test: with Divide a panel counts as full when its
                                    // width is at most Spacing, otherwise only when it equals
                                    // Spacing. A full panel on a side split by Length gets the
                                    // precast type and the hole symbol. A full panel on any other
                                    // side, and every non-full panel, gets the cast-in-place type
                                    // and no hole symbol. Example: non-Divide, Spacing 1.2, width
                                    // 1.2 on a Length side gives precast; width 0.9 gives
                                    // cast-in-place.
                                    if (((floorInfo.StudSpacingType == SpacingType.Divide && DoubleUtilities.IsLessOrEqual(profileHeight, floorInfo.Spacing)))
                                        ||
                                        ((floorInfo.StudSpacingType != SpacingType.Divide && (DoubleUtilities.IsDoublesEqual(profileHeight, floorInfo.Spacing)))))
                                    {
                                        if (floorInfo.HostSide.SplitBy == SplitType.Length)
                                        {
                                            if (floorInfo.FloorTypeInfo.Precast != null)
                                            {
                                                selectedInsertedFloor = floorInfo.FloorTypeInfo.Precast;
                                            }
                                            else
                                            {
                                                selectedInsertedFloor = hostFloorType;
                                            }
                                            selectedInsertedFamilySymbol = floorInfo.HoleSymbol;
                                        }
                                        else
                                        {
                                            if (floorInfo.FloorTypeInfo.CastInPlace != null)
                                            {
                                                selectedInsertedFloor = floorInfo.FloorTypeInfo.CastInPlace;
                                            }
                                            else
                                            {
                                                selectedInsertedFloor = hostFloorType;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        if (floorInfo.FloorTypeInfo.CastInPlace != null)
                                        {
                                            selectedInsertedFloor = floorInfo.FloorTypeInfo.CastInPlace;
                                        }
                                        else
                                        {
                                            selectedInsertedFloor = hostFloorType;
                                        }
                                    }

                                    // Horizontal plane at the level's project elevation; every
                                    // loop is projected onto it, so the slab is drawn at level
                                    // height and positioned afterwards by CorrectBaseOffset.
                                    Plane levelPlane = PlaneUtils.NewPlane(XYZ.BasisZ, new XYZ(0, 0, levelForFloor.ProjectElevation));

                                    var projectedOuterLoopListCurves = outerLoopCurves.Select(c => CurveUtils.CurveProjectionOnPlane(c, levelPlane)).ToList();
                                    CurveArray outerLoopForRoof = projectedOuterLoopListCurves.ConvertToArray();
                                    // Creation continues only when FindPoint returns a point of
                                    // the projected loop.
                                    XYZ lowestPoint = CurveUtils.GetPointsOfCurves(projectedOuterLoopListCurves).FindPoint(XYZ.BasisZ);

                                    if (lowestPoint != null)
                                    {
                                        double slope = double.MinValue;
                                        Line slopeLine = null;
                                        // C# requires both out parameters to be assigned, so the
                                        // initial slope and slopeLine values never survive this
                                        // call.
                                        GetFloorPanelSlopeLineAndAngle(floorInfo.Panel, floorFaceM, levelPlane, projectedOuterLoopListCurves, out slope, out slopeLine);

                                        Floor createdFloor = null;

                                        // A non-zero slope creates a sloped slab along slopeLine
                                        // with that slope; zero gives a flat floor on the level.
                                        if (!DoubleUtilities.IsDoublesEqual(slope, 0))
                                        {
                                            createdFloor = FloorUtils.NewSlab(_docH.Doc, selectedInsertedFloor, outerLoopForRoof, levelForFloor, slopeLine, slope, true);
                                        }
                                        else
                                        {
                                            createdFloor = FloorUtils.NewFloor(_docH.Doc, outerLoopForRoof, levelForFloor, selectedInsertedFloor, true);
                                        }

                                        if (createdFloor != null)
                                        {
                                            _docH.RegenerateDocument();
                                            // Span direction follows the face's BottomToTop vector
                                            // flattened to the XY plane; the span direction symbol
                                            // is moved later, after the offset is corrected.
                                            SetSpanDirection(createdFloor, floorFaceM.FaceVectors.BottomToTop);
                                            var projectedRoofCurves = innerLoopCurves.Select(c => ProjectionUtils.CurveProjectionOnPlane(c, levelPlane)).ToList();
                                            // Openings are cut only when the panel has inner loop
                                            // curves; all of them go into one call, projected onto
                                            // the same level plane as the outer loop.
                                            if (!CollectionUtils.IsNullOrEmpty(projectedRoofCurves))
                                            {
                                                CurveArray innerLoopCurveArray = projectedRoofCurves.ConvertToArray();
                                                _docH.Doc.Regenerate();
                                                bool isOpeningVertical = true;
                                                _docH.Doc.Create.NewOpening(createdFloor, innerLoopCurveArray, isOpeningVertical);
                                            }

                                            //handle issue with slab slope settings by correcting it after creation
                                            if (!slope.IsDoubleEqual(0))
                                            {
                                                createdFloor.FloorType = selectedInsertedFloor;
                                            }

                                            // Cantilevers use the panel's measured size as its
                                            // width and the host floor for support lookup; sides
                                            // split by Width get none.
                                            SetFloorConcreteCantilevers(hostFloor, createdFloor, floorInfo.HostSide, floorInfo.MainSidePanel, floorInfo.Panel, floorInfo.Spacing, floorInfo.CantileverSettings, profileHeight, floorInfo.FloorSupportInfo, outerLoopCurves);
                                            _docH.RegenerateDocument();
                                            // Regeneration runs first, so CorrectBaseOffset reads
                                            // the faces of the slab with its openings and
                                            // cantilevers applied.
                                            CorrectBaseOffset(floorInfo, levelPlane, lowestPoint, createdFloor);
                                            _docH.RegenerateDocument();
                                            SetSpanDirectionElementIfPresentLocation(floorInfo, createdFloor, slopeLine, projectedOuterLoopListCurves);

                                            // Recording the new UniqueId makes later runs skip
                                            // this panel and lets ModifyCreatedPanels and
                                            // InsertHole find the panel from a selected floor.
                                            floorInfo.Panel.CreatedElementGUID = createdFloor.UniqueId;

                                            SetFloorSharedParameters(createdFloor, floorInfo.HostSide, floorInfo.MainSidePanel, floorInfo.Panel, floorInfo.SharedParameterInfo.WidthName, floorInfo.SharedParameterInfo.LengthName);

                                            insertedHole = _holeInserter.Provide(new HoleInserterArgs(createdFloor, floorInfo.HostM, floorInfo.HostSide, floorInfo.MainSidePanel, floorInfo.Panel, selectedInsertedFamilySymbol));
                                            // A hole error returns false with the message even
                                            // though the floor already exists and its GUID is
                                            // recorded, so a later run skips this panel; the panel
                                            // info is then not written onto the floor.
                                            if (!string.IsNullOrEmpty(insertedHole.ErrorMsg))
                                            {
                                                error = insertedHole.ErrorMsg;
                                                return false;
                                            }


                                            // Panel data is written onto the new floor only after
                                            // the hole step succeeded.
                                            CreatedPanelPersistanceSchema.SaveInfo(createdFloor, floorInfo.Panel);

                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes the error text, and the callers stop their loops on it.
                error = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Finds a dependent model curve whose name starts with span direction, ignoring case, and
        /// moves it onto an edge of the projected outer loop. With SetSpanDirectionByLength the
        /// edge runs parallel to the actual BTV and is chosen along LRV. Otherwise it runs parallel
        /// to LRV and is chosen along BTV reversed. If no edge qualifies, a copy of the slope line
        /// is used.
        /// </summary>
        private void SetSpanDirectionElementIfPresentLocation(FloorInfo floorInfo, Floor createdFloor, Line slopeLine, List<Curve> projectedOuterLoopCurves)
        {

            List<Element> elements = CollectorUtils.GetAllDependantElements(createdFloor);
            if (!CollectionUtils.IsNullOrEmptyIList(elements))
            {
                // Only the first matching curve is moved; floors without such a dependent curve
                // are left unchanged.
                var spanDirection = elements.Find(x => x is ModelCurve && (x as ModelCurve).Name.ToLower().StartsWith("span direction")) as ModelCurve;
                if (spanDirection != null)
                {
                    Curve newLocation = GetCurveForSpanDirection(projectedOuterLoopCurves, floorInfo.SetSpanDirectionByLength ? floorInfo.GetActualBTV(floorInfo.MainSidePanel) : floorInfo.GetActualLRV(floorInfo.MainSidePanel),
                        floorInfo.SetSpanDirectionByLength ? floorInfo.GetActualLRV(floorInfo.MainSidePanel) : floorInfo.GetActualBTV(floorInfo.MainSidePanel).Negate());
                    if (newLocation == null)
                    {
                        newLocation = slopeLine.Clone();
                    }
                    if (newLocation != null)
                    {
                        var curveSet = spanDirection.Location as LocationCurve;
                        if (curveSet != null)
                        {
                            // Assigning LocationCurve.Curve moves the existing element instead of
                            // creating a new one.
                            curveSet.Curve = newLocation;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps curves whose direction matches curveDir in either sense, orders them with
        /// OrderCurvesByDirection along sortDir and returns the last. Returns null when none match
        /// or anything throws, which makes the caller fall back to the slope line.
        /// </summary>
        private Curve GetCurveForSpanDirection(List<Curve> projectedOuterLoopCurves, XYZ curveDir, XYZ sortDir)
        {
            Curve curve = null;
            try
            {
                List<Curve> sortedCurves = projectedOuterLoopCurves.FindAll(x => x.Direction().AreEqualInAnyDirection(curveDir));
                if (!CollectionUtils.IsNullOrEmptyIList(sortedCurves))
                {
                    sortedCurves = sortedCurves.OrderCurvesByDirection(sortDir);
                    curve = sortedCurves.Last();
                }
            }
            catch (Exception ex)
            {

            }

            return curve;
        }

        /// <summary>
        /// Rebuilds all floors of one main panel with edited panel settings. The picked panel floor
        /// is traced through stored host info to its host, side and main panel. After the settings
        /// dialog is confirmed, each side panel's floor is deleted and rebuilt in turn. Returns
        /// true if any floor was rebuilt.
        /// </summary>
        internal bool ModifyCreatedPanels()
        {
            bool modified = false;
            string error = string.Empty;
            try
            {
                var floorSelectionFilter = new HasSidePanelPersistance(BuiltInCategory.OST_Floors);
                // A null result, meaning nothing was chosen or the element is not a Floor, ends
                // the method with false.
                Floor selectedFloor = _docH.Doc.GetElementFromSelectionOrPrompt(floorSelectionFilter, Localization.GetString("messageSelectFloorSidePanel", "Please select floor side panel")) as Floor;
                ConfigPaths pathSettings = HelperUtils.GetConfigPathsSettings(DocH);
                if (selectedFloor != null)
                {
                    var hostInfos = HostInfoPersistance.GetAll(_docH.Doc);
                    if (!CollectionUtils.IsNullOrEmptyIList(hostInfos))
                    {
                        // First throws when no stored host info references the floor, and the
                        // outer catch then returns false.
                        HostInfo hostInfo = hostInfos.FindAll(hI => hI.HostSides.Any(hs =>
                        hs.SidePanels.Any(sp => selectedFloor.UniqueId == sp.CreatedElementGUID))).First();
                        if (hostInfo != null)
                        {
                            Transform transform = null;
                            // The host is searched in all documents, so it may lie in a linked
                            // one; transform stays null when passed to HostSplitM.Create.
                            var originHostElement = AlvoNo.ElementUtils.CollectorUtils.GetElement(DocH.AllDocuments, hostInfo.HostGuid);
                            var host = originHostElement as Floor;
                            HostSplitM hostModel = HostSplitM.Create(_docH, host, null, this.HostInfoPersistance, this.CurvePersistanceSchema, transform, LayerType.Structural, AllFacesProvider: true, showError: true);
                            var floorSupportInfo = AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance.Schemas.PersistanceSchema.GetInfoFromElement(host);
                            // The side is found by the same UniqueId test; when nothing matches,
                            // First throws and the outer catch returns false.
                            HostSide hostSide = hostModel.HostInfoPersistance.HostSides.Where(hs => hs.SidePanels.Any(sp => selectedFloor.UniqueId == sp.CreatedElementGUID)).First();
                            if (hostSide != null)
                            {
                                MainPanel mainPanel = hostSide.MainPanels.Find(mp => mp.SidePanels.Any(sp => selectedFloor.UniqueId == sp.CreatedElementGUID));
                                if (mainPanel != null)
                                {

                                    // This is the main panel's settings object itself, not a copy,
                                    // so the window title is set on the stored settings.
                                    HostLayoutSplitSettings newSplitSettings = mainPanel.AppliedSettings;
                                    newSplitSettings.PanelsConfig.WindowTitle = Localization.GetString("cShowPanelSettings");
                                    PanelSettingWindow panelSetting = new PanelSettingWindow(_docH, newSplitSettings.PanelsConfig, new PanelSettingVisibilitySettings());

                                    // Nothing changes unless the dialog returns true.
                                    if (panelSetting.ShowDialog() == true)
                                    {
                                        List<InsertedHoleResult> insertedHoles = new List<InsertedHoleResult>();

                                        // Spacing, hole symbol, floor types, cantilever settings
                                        // and parameter names come from these settings and are
                                        // computed once for all panels of the main panel.
                                        double studSpacing = FloorSplitManager.GetSpacingBySettings(newSplitSettings.PanelSplit.StudSpacingType, newSplitSettings.PanelSplit.MaxStudSpacing, newSplitSettings.PanelSplit.StudSpacing);
                                        FamilySymbol holeSymbol = FloorPanelLayout.Functions.InsertVoidSpacing.GetHoleSymbol(_docH.Doc, newSplitSettings.PanelsConfig.InsertHoles, newSplitSettings.PanelsConfig.HoleType, pathSettings.GetPath());
                                        if (holeSymbol == null && newSplitSettings.PanelsConfig.InsertHoles && !string.IsNullOrEmpty(newSplitSettings.PanelsConfig.HoleType))
                                        {
                                            return false;
                                        }

                                        var floorTypeInfo = FloorTypeInfo.GetFloorTypeInfo(_docH.Doc, newSplitSettings.PanelsConfig.PrecastFloorType, newSplitSettings.PanelsConfig.CastInPlaceFloorType);
                                        ConcreteCantileverSettings cantileverSettings = GetConcreteCantileverSettings(newSplitSettings.PanelsConfig);
                                        SharedParameterInfo sharedParameterInfo = SharedParameterInfo.GetSharedParameterInfoBySettings(newSplitSettings.PanelsConfig);

                                        foreach (var panel in mainPanel.SidePanels)
                                        {
                                            // The old floor is deleted and the GUID cleared first,
                                            // which lets CreateFloorFromPanel rebuild the panel.
                                            _docH.Doc.DeleteElement(panel.CreatedElementGUID);
                                            panel.CreatedElementGUID = null;

                                            FloorInfo floorInfo = new FloorInfo()
                                            {
                                                HostM = hostModel,
                                                HostSide = hostSide,
                                                Panel = panel,
                                                StudSpacingType = newSplitSettings.PanelSplit.StudSpacingType,
                                                Spacing = studSpacing,
                                                Offset = newSplitSettings.PanelSplit.Spacing,
                                                SharedParameterInfo = sharedParameterInfo,
                                                HeightOffsetFromLevel = newSplitSettings.PanelsConfig.HeightOffsetFromLevel,
                                                HoleSymbol = holeSymbol,
                                                FloorTypeInfo = floorTypeInfo,
                                                CantileverSettings = cantileverSettings,
                                                FloorSupportInfo = floorSupportInfo,
                                                SetSpanDirectionByLength = newSplitSettings.PanelsConfig.SetSpanDirectionByLength
                                            };

                                            InsertedHoleResult insertedHole = null;
                                            if (CreateFloorFromPanel(floorInfo, ref insertedHole, ref error))
                                            {
                                                if (insertedHole != null)
                                                {
                                                    insertedHoles.Add(insertedHole);
                                                }
                                                modified = true;
                                            }
                                            // Unlike the creation paths, this method shows the
                                            // warning itself. Panels before the failing one
                                            // already have new floors, and panels after it keep
                                            // their old ones, because deletion happens one panel
                                            // at a time.
                                            if (!string.IsNullOrEmpty(error))
                                            {
                                                AlvoNo.Revit.Extentions.Utilities.MessageBoxUtilities.ShowMessage1(error, MessageBoxIcon.Warning, true);
                                                return false;
                                            }
                                            // Saved inside the loop, so host info is written after
                                            // every panel once the first rebuild has succeeded.
                                            if (modified)
                                            {
                                                hostModel.HostInfoPersistance.SaveInfo(_docH.Doc, hostModel.HostModel.HostElement.UniqueId, hostModel.HostModel.Layer, this.CurvePersistanceSchema);
                                            }
                                        }
                                        // Holes of all rebuilt panels are moved together after the
                                        // loop.
                                        CorrectInsertedHolesPosition(insertedHoles);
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
            // This is also the result when an exception was caught, including one from the First
            // calls above.
            return modified;
        }

        /// <summary>
        /// Deletes created floors either for the side of one picked panel or for whole picked
        /// floors; exceptions are caught and leave the result false.
        /// </summary>
        internal bool DeleteFloor(CreateForType deleteType)
        {
            bool deleted = false;
            try
            {
                if (deleteType == CreateForType.SidePanel)
                {
                    deleted = DeleteAllSidePanels();
                }
                else if (deleteType == CreateForType.AllPanels)
                {
                    deleted = DeleteAllPanelsForFloors();
                }

            }
            catch
            {

            }

            return deleted;
        }

        /// <summary>
        /// The helper works from a selected panel floor in the floors category.
        /// </summary>
        private bool DeleteAllSidePanels()
        {
            return HostSplitM.DeleteSideCreatedPanelsBySelectedPanel(_docH, this.HostInfoPersistance, this.CurvePersistanceSchema, BuiltInCategory.OST_Floors);
        }

        /// <summary>
        /// Asks for main hosts, linked ones included, and deletes the created panels of each;
        /// returns true if any host reported a deletion.
        /// </summary>
        private bool DeleteAllPanelsForFloors()
        {
            bool deleted = false;
            List<SplitExtentions.Models.HostSplitM> parentHost = HostSplitMUtils.GetMainHostOrPromptToSelectIncludindLinked(_docH, this.HostInfoPersistance, this.CurvePersistanceSchema, LayerType.Structural, BuiltInCategory.OST_Floors, Localization.GetString("messageSelectFloor", "Please select floor"));

            if (!CollectionUtils.IsNullOrEmptyIList(parentHost))
            {
                foreach (var item in parentHost)
                {
                    if (item.DeleteCreatedPanels())
                    {
                        deleted = true;
                    }
                }

            }
            return deleted;
        }

        /// <summary>
        /// Sets the new floor's height offset so that its top matches the panel's layout profile.
        /// highestPoint comes from the profile curves, and its position against the level plane
        /// sets the sign. The vertical gap between it and the top face's point is then added to
        /// HeightOffsetFromLevel. A floor without planar faces gets only HeightOffsetFromLevel, and
        /// any exception leaves the offset unchanged.
        /// </summary>
        internal static void CorrectBaseOffset(FloorInfo floorInfo, Plane levelPlane, XYZ lowestPoint, Floor createdFloor)
        {
            try
            {
                XYZ highestPoint = CurveUtils.GetPointsOfCurves(floorInfo.Panel.LayoutProfileCurves, true, true).FindPoint(XYZ.BasisZ);
                Plane profilePlane = floorInfo.Panel.LayoutProfile.GetPlane();
                // The sign is +1 when highestPoint is in front of the level plane by its normal,
                // which was built with BasisZ, and -1 otherwise; the sign does not depend on where
                // the top face lies.
                int multiplicationCoef = PlaneUtils.IsPointInFrontOfPlaneByNormal(highestPoint, levelPlane) ? 1 : -1;
                List<PlanarFace> topFaces = createdFloor.GetPlanarFaces(LayerType.Structural);
                if (!CollectionUtils.IsNullOrEmptyIList(topFaces))
                {
                    List<XYZ> newRoofTopFacePoints = new List<XYZ>();
                    topFaces.ForEach(x => newRoofTopFacePoints.AddRange(x.GetPointsOfFaceEadges()));
                    XYZ topFaceTopPoint = newRoofTopFacePoints.FindPoint(XYZ.BasisZ);

                    // Example: highestPoint at Z 10.5 over a level plane at Z 10 gives a
                    // coefficient of 1; a top face point at Z 10.2 gives 0.3, and a
                    // HeightOffsetFromLevel of 0.1 makes the final value 0.4.
                    double topFaceToProfileDifference = highestPoint.DistanceTo(new XYZ(highestPoint.X, highestPoint.Y, topFaceTopPoint.Z));
                    topFaceToProfileDifference *= multiplicationCoef;

                    // If the top face point already lies in the profile plane, only
                    // HeightOffsetFromLevel is applied.
                    if (profilePlane != null && PlaneUtils.IsPointOnPlane(topFaceTopPoint, profilePlane))
                    {
                        topFaceToProfileDifference = 0;
                    }

                    topFaceToProfileDifference += floorInfo.HeightOffsetFromLevel;
                    createdFloor.SetParameterValue(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM, topFaceToProfileDifference);
                }
                else
                {
                    double baseOffset = floorInfo.HeightOffsetFromLevel;
                    createdFloor.SetParameterValue(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM, baseOffset);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// BottomToTop is flattened to Z 0 and measured from BasisX counterclockwise about BasisZ,
        /// which gives a value from 0 to 2π. Example: (0, 1, 0.5) flattens to (0, 1, 0) and gives
        /// π/2.
        /// </summary>
        internal static void SetSpanDirection(Floor createdFloor, XYZ bottomToTopDirection)
        {
            Parameter parameter = createdFloor.GetParameter(BuiltInParameter.FLOOR_PARAM_SPAN_DIRECTION);
            var points = bottomToTopDirection.GetPointWithZ(0);
            double angle = XYZ.BasisX.AngleOnPlaneTo(points, XYZ.BasisZ);
            parameter.SetParameterValue(angle);
        }

        /// <summary>
        /// Builds a side panel's outer boundary from all its layout curves except those whose UID
        /// is also in AllInnerLoopCurves. The curves are chained into order, reversed one by one
        /// when the loop runs counterclockwise about clockwiseVector, and chained again.
        /// </summary>
        internal static List<Curve> GetPanelOuterLoop(SidePanel panel, XYZ clockwiseVector)
        {
            List<Curve> outerLoopCurves = null;

            outerLoopCurves = panel.AllPanelLayoutCurves.Where(ac => !panel.AllInnerLoopCurves.Any(ic => ic.UID == ac.UID)).Select(c => (Curve)c.ModelCurveCurve).ToList();

            //First try to sort
            outerLoopCurves = ProfileUtils.GetContiguosCurvesFromIntersectingLines(outerLoopCurves);

            // The CurveLoop is built only to test orientation; the method returns the curves
            // themselves.
            var curveLoop = CurveLoop.Create(outerLoopCurves);

            if (curveLoop.IsCounterclockwise(clockwiseVector))
            {
                // Reversing each curve flips the loop's direction but keeps the list order, so the
                // list is chained again afterwards.
                for (int i = 0; i < outerLoopCurves.Count; i++)
                {
                    outerLoopCurves[i] = outerLoopCurves[i].CreateReversed();
                }
            }
            outerLoopCurves = outerLoopCurves.GetContiguosCurves(false);
            return outerLoopCurves;
        }

        /// <summary>
        /// Replaces or adds a hole in one picked panel floor. The floor is traced through stored
        /// host info to its side panel, and when the floor hosts exactly one hole, that hole's type
        /// is preselected. A reduced settings dialog shows floor insertion and hole type choices.
        /// On confirm, choosing the same type changes nothing; otherwise the old hole is deleted,
        /// and a new one is inserted with the chosen symbol and moved by its Translation.
        /// </summary>
        internal bool InsertHole()
        {
            try
            {
                var floorSelectionFilter = new HasSidePanelPersistance(BuiltInCategory.OST_Floors);
                Floor selectedFloor = _docH.Doc.GetElementFromSelectionOrPrompt(floorSelectionFilter, Localization.GetString("messageSelectFloorSidePanel", "Please select floor side panel")) as Floor;
                ConfigPaths pathSettings = HelperUtils.GetConfigPathsSettings(DocH);
                if (selectedFloor != null)
                {
                    var hostInfos = HostInfoPersistance.GetAll(_docH.Doc);
                    if (!CollectionUtils.IsNullOrEmptyIList(hostInfos))
                    {
                        HostInfo hostInfo = hostInfos.FindAll(hI => hI.HostSides.Any(hs =>
                        hs.SidePanels.Any(sp => selectedFloor.UniqueId == sp.CreatedElementGUID))).First();
                        if (hostInfo != null)
                        {
                            Transform transform = null;
                            var originHostElement = AlvoNo.ElementUtils.CollectorUtils.GetElement(DocH.AllDocuments, hostInfo.HostGuid);
                            var host = originHostElement as Floor;
                            HostSplitM hostModel = HostSplitM.Create(_docH, host, null, this.HostInfoPersistance, this.CurvePersistanceSchema, transform, LayerType.Structural, AllFacesProvider: true, showError: true);
                            var floorSupportInfo = AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance.Schemas.PersistanceSchema.GetInfoFromElement(host);
                            HostSide hostSide = hostModel.HostInfoPersistance.HostSides.Where(hs => hs.SidePanels.Any(sp => selectedFloor.UniqueId == sp.CreatedElementGUID)).First();
                            if (hostSide != null)
                            {
                                MainPanel mainPanel = hostSide.MainPanels.Find(mp => mp.SidePanels.Any(sp => selectedFloor.UniqueId == sp.CreatedElementGUID));
                                if (mainPanel != null)
                                {
                                    SidePanel sidePanel = mainPanel.SidePanels.Find(x => x.CreatedElementGUID == selectedFloor.UniqueId);
                                    if (sidePanel != null)
                                    {
                                        HostLayoutSplitSettings newSplitSettings = mainPanel.AppliedSettings;
                                        newSplitSettings.PanelsConfig.WindowTitle = Localization.GetString("cInserHoles");
                                        FamilyInstance existingHole = null;
                                        var holes = FindHoles(selectedFloor);
                                        // With no hole or several holes hosted, existingHole stays
                                        // null, so nothing is deleted and the new hole is added
                                        // beside any that exist.
                                        if (holes.Count == 1)
                                        {
                                            existingHole = holes[0] as FamilyInstance;
                                            // HoleType is set on the main panel's stored settings
                                            // object, not on a copy.
                                            newSplitSettings.PanelsConfig.HoleType = existingHole.Symbol.Name;
                                        }
                                        PanelSettingVisibilitySettings panelSettingVisibilitySettings = new PanelSettingVisibilitySettings
                                        {
                                            VisibleFloorInsertionSettings = true,
                                            VisibleInsertHoleTypes = true,
                                            CantileversControlVisible = false,
                                            VisibleCastInPlaceFloorSettings = false,
                                            VisibleGlobalSharedParemeters = false,
                                            VisibleInserHolesCheckBox = false,
                                            VisibleOffsetFloorSettings = false,
                                            VisiblePrecastFloorSettings = false,
                                            VisibleSetSpanDirectionByLengthCheckBox = false
                                        };
                                        PanelSettingWindow panelSetting = new PanelSettingWindow(_docH, newSplitSettings.PanelsConfig, panelSettingVisibilitySettings);

                                        panelSetting.buttonSave.Content = Localization.GetString("buttonInsert");


                                        if (panelSetting.ShowDialog() == true)
                                        {
                                            // Choosing the type already in place ends with false
                                            // and leaves the floor as it is.
                                            if (existingHole?.Symbol.Name == newSplitSettings.PanelsConfig.HoleType)
                                            {
                                                return false;
                                            }
                                            // InsertHoles is passed as true here; a type that
                                            // cannot be resolved ends with false before anything
                                            // is deleted.
                                            FamilySymbol holeSymbol = FloorPanelLayout.Functions.InsertVoidSpacing.GetHoleSymbol(DocH.Doc, true, newSplitSettings.PanelsConfig.HoleType, pathSettings.GetPath());
                                            if (holeSymbol == null)
                                            {
                                                return false;
                                            }
                                            // The old hole is deleted only after the new symbol is
                                            // known.
                                            if (existingHole != null)
                                            {
                                                _docH.Doc.DeleteElement(existingHole);
                                            }

                                            InsertedHoleResult insertedHole = _holeInserter.Provide(new HoleInserterArgs(selectedFloor, hostModel, hostSide, mainPanel, sidePanel, holeSymbol));
                                            if (!string.IsNullOrEmpty(insertedHole.ErrorMsg))
                                            {
                                                AlvoNo.Revit.Extentions.Utilities.MessageBoxUtilities.ShowMessage1(insertedHole.ErrorMsg, MessageBoxIcon.Warning, true);
                                                return false;
                                            }

                                            if (insertedHole != null)
                                            {
                                                // Same commit-and-restart transaction handling as
                                                // CorrectInsertedHolesPosition, applied to the
                                                // single new hole.
                                                string transactionName = Localization.GetString("cInserHoles");
                                                if (_docH.Transaction.GetStatus() == TransactionStatus.Started)
                                                {
                                                    transactionName = _docH.Transaction.GetName();
                                                    _docH.CommitTransaction(false, false);
                                                }
                                                _docH.StartTransaction(transactionName);
                                                _docH.Doc.Move(insertedHole.Hole, insertedHole.Translation);
                                            }

                                            return true;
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
            return false;
        }

        /// <summary>
        /// The holes of a panel floor: the generic-model family instances it hosts that have a
        /// length.
        /// </summary>
        internal static List<Element> FindHoles(Floor selectedFloor)
        {
            // Hosted elements are collected from the floor's own document.
            var holes = HostUtils.FindElementsHostetByElement(selectedFloor, selectedFloor.Document);
            // An element is dropped unless it is a FamilyInstance, its category id equals the
            // given value, and it returns a parameter for the Length description; an element with
            // a null category is also dropped.
            holes.RemoveAll(x => !(x is FamilyInstance)
                    || x.Category?.Id.IntOrLong() != -2000151
                    || x.GetMultiLanguageParameter( ParameterName.Length.GetDescription()) == null);
            return holes;
        }

        /// <summary>
        /// Writes the panel width and length into the shared parameters named in the settings; a
        /// null name skips that value, and both values go to FloorUtils in one call. Width is the
        /// panel's face width along the side's actual LRV, and length is its face height along the
        /// actual BTV, both taken on the side's layer in the new floor's document.
        /// </summary>
        internal static void SetFloorSharedParameters(Floor createdFloor, HostSide hostSide, MainPanel mainSidePanel, SidePanel panel, string sharedParameterWidthName, string sharedParameterLengthName)
        {
            List<Tuple<string, double>> tuplesSharedParameterNameAndValue = new List<Tuple<string, double>>();

            if (sharedParameterWidthName != null)
                tuplesSharedParameterNameAndValue.Add(new Tuple<string, double>(sharedParameterWidthName, panel.GetFaceWidth(createdFloor.Document, hostSide.Layer, hostSide.GetActualLRV(mainSidePanel))));
            if (sharedParameterLengthName != null)
                tuplesSharedParameterNameAndValue.Add(new Tuple<string, double>(sharedParameterLengthName, panel.GetFaceHeight(createdFloor.Document, hostSide.Layer, hostSide.GetActualBTV(mainSidePanel))));

            FloorUtils.SetSharedParameters(createdFloor, tuplesSharedParameterNameAndValue);
        }

        /// <summary>
        /// Sides split by Width get no cantilevers; for every other side, the list from
        /// GetConcreteCantilever is written onto the new floor.
        /// </summary>
        internal static void SetFloorConcreteCantilevers(Floor hostfloor, Floor createdfloor, HostSide hostSide, MainPanel mainPanel, SidePanel panel, double spacing, ConcreteCantileverSettings settings, double panelWidth, FloorSupportInfo floorSupportInfo, List<Curve> outerLoopCurves)
        {
            if (hostSide.SplitBy == SplitType.Width)
            {
                return;
            }

            List<ConcreteCantilever> cantilevers = GetConcreteCantilever(hostfloor, hostSide, mainPanel, panel, spacing, settings, panelWidth, floorSupportInfo, outerLoopCurves);

            FloorUtils.SetConcreteCantilever(createdfloor.Document, createdfloor, cantilevers);
        }

        /// <summary>
        /// Cantilevers are derived in three stages. First come general defaults for each frame side
        /// of the panel. Then, if support info exists, values are chosen by the support under each
        /// edge. Finally narrow panels are adjusted from their neighbours, and that stage's list
        /// replaces the current one only when it is non-empty.
        /// </summary>
        internal static List<ConcreteCantilever> GetConcreteCantilever(Floor floor, HostSide hostSide, MainPanel mainPanel, SidePanel panel, double spacing, ConcreteCantileverSettings settings, double panelWidth, FloorSupportInfo floorSupportInfo, List<Curve> outerLoopCurves)
        {

            //Default concrete cantilever settings
            IList<ConcreteCantileverExtended> cantileversWithType = GetConreteCantileversByPanel(mainPanel, panel, settings.General, outerLoopCurves);

            //concrete cantilever settings by supports
            if (floorSupportInfo != null)
            {
                cantileversWithType = GetConreteCantileversBySupports(floor, cantileversWithType, floorSupportInfo, settings);
            }

            IList<ConcreteCantileverExtended> adjaescentPanelCantilerversWithType = GetConreteCantileversByAdjacentPanels(cantileversWithType, hostSide, mainPanel, panel, spacing, panelWidth);
            if (!CollectionUtils.IsNullOrEmpty(adjaescentPanelCantilerversWithType))
            {
                cantileversWithType = adjaescentPanelCantilerversWithType;
            }

            // Converted to the base type that FloorUtils.SetConcreteCantilever takes.
            return cantileversWithType.Select(c => (ConcreteCantilever)c).ToList();
        }

        /// <summary>
        /// Copies each cantilever and, only for a panel narrower than spacing, resets its Left and
        /// Right offsets from the neighbours. Left takes -DeffaultInfo.ConcreteCantileverRight when
        /// the neighbour from GetAdjacentSidePanel(..., false) exists, is at least spacing wide and
        /// that value is positive; otherwise Left gets 0. Right mirrors this using the neighbour
        /// from the true call and ConcreteCantileverLeft. Top and Bottom pass unchanged. On an
        /// exception, the cantilevers copied so far are returned.
        /// </summary>
        internal static IList<ConcreteCantileverExtended> GetConreteCantileversByAdjacentPanels(IList<ConcreteCantileverExtended> cantileversWithType, HostSide hostSide, MainPanel mainPanel, SidePanel panel, double spacing, double panelWidth)
        {
            List<ConcreteCantileverExtended> cantilevers = new List<ConcreteCantileverExtended>();
            try
            {
                SidePanel selectedAdjacentPanel = hostSide.GetAdjacentSidePanel(mainPanel, panel.GUID, false);
                SidePanel lastAdjacentPanel = hostSide.GetAdjacentSidePanel(mainPanel, panel.GUID, true);
                foreach (var c in cantileversWithType)
                {
                    ConcreteCantileverExtended newCantilever = c.GetCopy();
                    // Example: spacing 1.2, panel width 0.5, a neighbour 1.2 wide and a default
                    // right cantilever of 0.05 give the Left cantilever an offset of -0.05. A
                    // panel 1.2 wide keeps every offset.
                    if (!DoubleUtilities.IsMoreOrEqual(panelWidth, spacing))
                    {
                        if (newCantilever.Type == ConcreteCantileverType.Left)
                        {
                            if (selectedAdjacentPanel != null)
                            {
                                List<Curve> selectedAdjacentPanelOuterLoopCurves = GetPanelOuterLoop(selectedAdjacentPanel, hostSide.HostSideVectors.NV.GetXYZ());
                                // The neighbour's width is measured like the panel's own, from its
                                // outer loop with the actual LRV.
                                var actualAdjacentPanelWidth = ProfileUtils.GetProfileDimensionSize(hostSide.GetActualLRV(mainPanel), selectedAdjacentPanelOuterLoopCurves);
                                if (newCantilever.DeffaultInfo.ConcreteCantileverRight > 0 && DoubleUtilities.IsMoreOrEqual(actualAdjacentPanelWidth, spacing))
                                {
                                    newCantilever.Offset = -1 * newCantilever.DeffaultInfo.ConcreteCantileverRight;
                                }
                                else
                                {
                                    newCantilever.Offset = 0;
                                }
                            }
                            else
                            {
                                newCantilever.Offset = 0;
                            }
                        }
                        if (newCantilever.Type == ConcreteCantileverType.Right)
                        {
                            if (lastAdjacentPanel != null)
                            {
                                List<Curve> lastAdjacentPanelOuterLoopCurves = GetPanelOuterLoop(lastAdjacentPanel, hostSide.HostSideVectors.NV.GetXYZ());
                                var actualAdjacentPanelWidth = ProfileUtils.GetProfileDimensionSize(hostSide.GetActualLRV(mainPanel), lastAdjacentPanelOuterLoopCurves);
                                if (newCantilever.DeffaultInfo.ConcreteCantileverLeft > 0 && DoubleUtilities.IsMoreOrEqual(actualAdjacentPanelWidth, spacing))
                                {
                                    newCantilever.Offset = -1 * newCantilever.DeffaultInfo.ConcreteCantileverLeft;
                                }
                                else
                                {
                                    newCantilever.Offset = 0;
                                }
                            }
                            else
                            {
                                newCantilever.Offset = 0;
                            }
                        }
                    }
                    cantilevers.Add(newCantilever);
                }
            }
            catch (Exception ex)
            {
            }
            return cantilevers;
        }

        /// <summary>
        /// Re-derives each cantilever from the support under its edge. A support edge matches when
        /// two of the cantilever's start, middle and end points lie on it, within 0.001 and at Z 0.
        /// Failing that, an inner support matches when either end point is on its flattened split
        /// curve and the two run parallel. A match sets defaults by support category and the offset
        /// by side, and Top or Bottom over framing or walls with a core width is measured from the
        /// core face. No match gives General defaults and keeps the copied offset.
        /// </summary>
        internal static IList<ConcreteCantileverExtended> GetConreteCantileversBySupports(Floor floor, IList<ConcreteCantileverExtended> cantileversWithType, FloorSupportInfo floorSupportInfo, ConcreteCantileverSettings settings)
        {
            List<ConcreteCantileverExtended> cantilevers = new List<ConcreteCantileverExtended>();
            if (floorSupportInfo != null)
            {
                foreach (var c in cantileversWithType)
                {
                    ConcreteCantileverExtended newCantilever = c.GetCopy();

                    XYZ cantileverP0 = c.Line.GetEndPoint(0);
                    XYZ cantileverP1 = c.Line.GetEndPoint(1);
                    XYZ cantileverMiddlePoint = c.Line.GetMiddlePointOfCurve();



                    EdgeInfo selectedEdge = null;
                    if (floorSupportInfo != null && !CollectionUtils.IsNullOrEmpty(floorSupportInfo.EdgeInfos))
                    {
                        foreach (var edge in floorSupportInfo.EdgeInfos)
                        {
                            // Edge endpoints are flattened to Z 0 because the cantilever lines are
                            // built at Z 0 in GetConcreteCantileversByFrameSide.
                            Line edgeCurve = LineUtils.NewLineBound(edge.StartPoint.GetXYZ().GetXYZWithZ(0), edge.EndPoint.GetXYZ().GetXYZWithZ(0));
                            // Any two of the three points suffice, so a cantilever that only
                            // partly overlaps an edge still matches; the first matching edge wins.
                            if ((edgeCurve.IsOnCurve(cantileverP0, 0.001) && edgeCurve.IsOnCurve(cantileverP1, 0.001)) ||
                                    (edgeCurve.IsOnCurve(cantileverP0, 0.001) && edgeCurve.IsOnCurve(cantileverMiddlePoint, 0.001)) ||
                                    (edgeCurve.IsOnCurve(cantileverMiddlePoint, 0.001) && edgeCurve.IsOnCurve(cantileverP1, 0.001)))
                            {
                                selectedEdge = edge;
                                break;
                            }
                        }
                    }
                    if (selectedEdge == null && floorSupportInfo != null && !CollectionUtils.IsNullOrEmptyIList(floorSupportInfo.InnerSupports))
                    {
                        foreach (var innerSupport in floorSupportInfo.InnerSupports)
                        {
                            if (innerSupport.SplitCurve.Curve != null)
                            {
                                var projectedSupport = innerSupport.SplitCurve.Curve.GetHorizontalLineZ0();
                                if (projectedSupport.IsOnCurve(cantileverP0, 0.001)
                                    || projectedSupport.IsOnCurve(cantileverP1, 0.001))
                                {
                                    if (projectedSupport.GetVectorOfCurve().IsVectorsEqualAnySide(c.Line.GetVectorOfCurve()))
                                    {
                                        // A temporary EdgeInfo is built from the inner support's
                                        // split curve, using the first non-null support listed for
                                        // it.
                                        selectedEdge = new EdgeInfo()
                                        {
                                            Support = innerSupport.Supports.Find(x => x != null),
                                            StartPoint = new Revit.Extentions.Serialization.XYZ(innerSupport.SplitCurve.Curve.GetEndPoint(0)),
                                            EndPoint = new Revit.Extentions.Serialization.XYZ(innerSupport.SplitCurve.Curve.GetEndPoint(1))
                                        };
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (selectedEdge != null)
                    {
                        // Category defaults replace DeffaultInfo, and the offset becomes the value
                        // for this cantilever's side, for example ConcreteCantileverTop for a Top
                        // cantilever.
                        newCantilever.DeffaultInfo = GetConcreteCantileverInfoByCategory(settings, selectedEdge.Support.Category);
                        double offset = GetCantileverOffsetByType(newCantilever.DeffaultInfo, c.Type);
                        newCantilever.Offset = offset;

                        if ((c.Type == ConcreteCantileverType.Bottom || c.Type == ConcreteCantileverType.Top) &&
                            (selectedEdge.Support.Category == BuiltInCategory.OST_StructuralFraming || selectedEdge.Support.Category == BuiltInCategory.OST_Walls))
                        {
                            if (!DoubleUtilities.IsLessOrEqual(selectedEdge.Support.CoreWidth, 0))
                            {
                                // The core face is the core centre line shifted by half the core
                                // width toward the panel's opposite edge, and the distance is
                                // measured from the cantilever's start point to that line.
                                // Example: a core width of 0.3 shifts the centre line by 0.15.
                                XYZ directionToOppositeEdge = GetDirectionToOppositeEdge(c.Line, cantileversWithType.Select(x => x.Line).ToList());
                                Curve coreCenterCurve = selectedEdge.Support.CoreCenterCurve.Curve;
                                XYZ curveStart = coreCenterCurve.GetEndPoint(0).GetXYZWithZ(0);
                                XYZ curveEnd = coreCenterCurve.GetEndPoint(1).GetXYZWithZ(0);

                                Line supportCoreCurve = LineUtils.NewLineBound(curveStart + (selectedEdge.Support.CoreWidth / 2) * directionToOppositeEdge, curveEnd + (selectedEdge.Support.CoreWidth / 2) * directionToOppositeEdge);
                                double distanceToSupportCore = ProjectionUtils.GetPointProjectedPerpendicular(LineUtils.NewLineUnbound(supportCoreCurve.Origin, supportCoreCurve.Direction), cantileverP0).DistanceTo(cantileverP0);

                                CurveByDirectionComparer comparer = new CurveByDirectionComparer(directionToOppositeEdge);
                                double cantileverSupportSize = 0;


                                // Bottom cantilevers use the start support length, and Top ones
                                // use the end support length.
                                if (c.Type == ConcreteCantileverType.Bottom)
                                {
                                    cantileverSupportSize = newCantilever.DeffaultInfo.ConcreteCantileverStartSuportLength;
                                }
                                else
                                {
                                    cantileverSupportSize = newCantilever.DeffaultInfo.ConcreteCantileverEndSuportLength;
                                }

                                // Example with distance 0.1 and support length 0.05: when Compare
                                // returns 1 the offset is -(0.05 + 0.1) = -0.15, otherwise it is
                                // 0.1 - 0.05 = 0.05.
                                if (comparer.Compare(c.Line, supportCoreCurve) == 1)
                                {
                                    newCantilever.Offset = -(cantileverSupportSize + distanceToSupportCore);
                                }
                                else
                                {
                                    newCantilever.Offset = distanceToSupportCore - cantileverSupportSize;
                                }
                            }
                        }
                    }
                    else
                    {
                        newCantilever.DeffaultInfo = settings.General;
                    }

                    cantilevers.Add(newCantilever);
                }
            }
            return cantilevers;
        }

        /// <summary>
        /// Returns the unit vector from the infinite line through edge to the first point of
        /// oppositeEdges that lies off that line, or null when every point lies on it. The
        /// zero-length test skips points of edge itself, so the list may include edge, as it does
        /// in GetConreteCantileversBySupports. When points lie on both sides of the line, list
        /// order decides the direction.
        /// </summary>
        internal static XYZ GetDirectionToOppositeEdge(Curve edge, IList<Curve> oppositeEdges)
        {
            XYZ vectorXYZ = null;
            Curve edgeClone = edge.Clone();
            edgeClone.MakeUnbound();
            var points = CurveUtils.GetPointsOfCurves(oppositeEdges.ToList(), false, false);
            foreach (var point in points)
            {
                var projectedPoint = ProjectionUtils.GetPointProjectedPerpendicular(edgeClone, point);
                var lineLenght = point.DistanceTo(projectedPoint);
                if (!DoubleUtilities.IsDoublesEqual(0, lineLenght))
                {
                    return (point - projectedPoint).Normalize();
                }
            }
            return vectorXYZ;
        }

        /// <summary>
        /// Offset for a cantilever side taken from its info; Undefined or any other value gives 0.
        /// </summary>
        internal static double GetCantileverOffsetByType(ConcreteCantileverInfo concreteCantileverInfo, ConcreteCantileverType type)
        {
            switch (type)
            {
                case ConcreteCantileverType.Top:
                    return concreteCantileverInfo.ConcreteCantileverTop;
                case ConcreteCantileverType.Right:
                    return concreteCantileverInfo.ConcreteCantileverRight;
                case ConcreteCantileverType.Bottom:
                    return concreteCantileverInfo.ConcreteCantileverBottom;
                case ConcreteCantileverType.Left:
                    return concreteCantileverInfo.ConcreteCantileverLeft;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Chooses cantilever values for a support category. Grids keep their own Top and Bottom
        /// but take Left and Right from General. Structural framing and walls take all four sides
        /// from General and keep only their remaining fields, such as the support lengths. Other
        /// categories return settings.General itself, not a copy, so a change to the result changes
        /// the general settings.
        /// </summary>
        internal static ConcreteCantileverInfo GetConcreteCantileverInfoByCategory(ConcreteCantileverSettings settings, BuiltInCategory category)
        {
            ConcreteCantileverInfo customConcreteCantileverInfo;
            switch (category)
            {
                case BuiltInCategory.OST_Grids:
                    customConcreteCantileverInfo = settings.Grid.GetCopy();
                    customConcreteCantileverInfo.ConcreteCantileverLeft = settings.General.ConcreteCantileverLeft;
                    customConcreteCantileverInfo.ConcreteCantileverRight = settings.General.ConcreteCantileverRight;
                    return customConcreteCantileverInfo;
                case BuiltInCategory.OST_StructuralFraming:
                    customConcreteCantileverInfo = settings.StructuralFraming.GetCopy();
                    customConcreteCantileverInfo.ConcreteCantileverTop = settings.General.ConcreteCantileverTop;
                    customConcreteCantileverInfo.ConcreteCantileverBottom = settings.General.ConcreteCantileverBottom;
                    customConcreteCantileverInfo.ConcreteCantileverLeft = settings.General.ConcreteCantileverLeft;
                    customConcreteCantileverInfo.ConcreteCantileverRight = settings.General.ConcreteCantileverRight;
                    return customConcreteCantileverInfo;
                case BuiltInCategory.OST_Walls:
                    customConcreteCantileverInfo = settings.StructuralWall.GetCopy();
                    customConcreteCantileverInfo.ConcreteCantileverTop = settings.General.ConcreteCantileverTop;
                    customConcreteCantileverInfo.ConcreteCantileverBottom = settings.General.ConcreteCantileverBottom;
                    customConcreteCantileverInfo.ConcreteCantileverLeft = settings.General.ConcreteCantileverLeft;
                    customConcreteCantileverInfo.ConcreteCantileverRight = settings.General.ConcreteCantileverRight;
                    return customConcreteCantileverInfo;
                default:
                    return settings.General;
            }
        }

        /// <summary>
        /// Collects default cantilevers for the four frame sides in the order Top, Bottom, Left,
        /// Right, matching only straight outer loop edges.
        /// </summary>
        internal static IList<ConcreteCantileverExtended> GetConreteCantileversByPanel(MainPanel mainPanel, SidePanel panel, ConcreteCantileverInfo defaultSeetings, List<Curve> outerLoopCurves)
        {
            List<Curve> validatedOuterLoopLines = outerLoopCurves.FindAll(c => c is Line).ToList();

            List<ConcreteCantileverExtended> cantilevers = new List<ConcreteCantileverExtended>();
            cantilevers.AddRange(GetConcreteCantileversByFrameSide(mainPanel, panel, defaultSeetings, validatedOuterLoopLines, FrameSide.Top));
            cantilevers.AddRange(GetConcreteCantileversByFrameSide(mainPanel, panel, defaultSeetings, validatedOuterLoopLines, FrameSide.Bottom));
            cantilevers.AddRange(GetConcreteCantileversByFrameSide(mainPanel, panel, defaultSeetings, validatedOuterLoopLines, FrameSide.Left));
            cantilevers.AddRange(GetConcreteCantileversByFrameSide(mainPanel, panel, defaultSeetings, validatedOuterLoopLines, FrameSide.Right));
            return cantilevers;
        }

        /// <summary>
        /// For each straight layout curve on the requested frame side, finds the outer loop line
        /// whose end points lie on it, flattens that line to Z 0, and makes a cantilever with the
        /// side's type and default offset. A frame side with three straight curves gives three
        /// cantilevers.
        /// </summary>
        internal static List<ConcreteCantileverExtended> GetConcreteCantileversByFrameSide(MainPanel mainPanel, SidePanel panel, ConcreteCantileverInfo defaultSettings, List<Curve> outerLoopLines, FrameSide frameSide)
        {
            List<ConcreteCantileverExtended> concreteCantilevers = new List<ConcreteCantileverExtended>();
            foreach (var l in GetLayoutCurvesFromPanelSide(mainPanel, panel, frameSide).Where(c => c is Line))
            {
                // The match requires the outer loop line's end points to lie on the layout curve,
                // so the cantilever takes the outer loop segment's extent rather than the layout
                // curve's.
                var matching = outerLoopLines.Find(oc => CurveUtils.ArePointsOnCurve(l, oc.GetEndPoints())); // find matching curve with aprox coordinate precision
                XYZ p1 = matching.GetEndPoint(0);
                XYZ p2 = matching.GetEndPoint(1);

                XYZ curveP0 = p1.GetXYZWithZ(0);
                XYZ curveP1 = p2.GetXYZWithZ(0);

                Line lineWithZ0 = LineUtils.NewLineBound(curveP0, curveP1);

                concreteCantilevers.Add(new ConcreteCantileverExtended()
                {
                    Line = lineWithZ0,
                    Type = GetConcreteCantileverTypeByFrameSide(frameSide),
                    Offset = GetCantileverDefaultOffsetByFrameSide(defaultSettings, frameSide),
                    DeffaultInfo = defaultSettings
                });
            }
            return concreteCantilevers;
        }

        /// <summary>
        /// Default offset for each frame side; an unlisted side gives 0.
        /// </summary>
        internal static double GetCantileverDefaultOffsetByFrameSide(ConcreteCantileverInfo defaultSeetings, FrameSide frameSide)
        {
            switch (frameSide)
            {
                case FrameSide.Left:
                    return defaultSeetings.ConcreteCantileverLeft;
                case FrameSide.Right:
                    return defaultSeetings.ConcreteCantileverRight;
                case FrameSide.Bottom:
                    return defaultSeetings.ConcreteCantileverBottom;
                case FrameSide.Top:
                    return defaultSeetings.ConcreteCantileverTop;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Maps a frame side to a cantilever type; an unlisted side gives Undefined.
        /// </summary>
        internal static ConcreteCantileverType GetConcreteCantileverTypeByFrameSide(FrameSide frameSide)
        {
            switch (frameSide)
            {
                case FrameSide.Left:
                    return ConcreteCantileverType.Left;
                case FrameSide.Right:
                    return ConcreteCantileverType.Right;
                case FrameSide.Bottom:
                    return ConcreteCantileverType.Bottom;
                case FrameSide.Top:
                    return ConcreteCantileverType.Top;
                default:
                    return ConcreteCantileverType.Undefined;
            }
        }

        /// <summary>
        /// Returns the layout profile curves of one frame side as model curves. For a main panel
        /// split Vertical the sides are rotated: Left reads BottomCurves, Right reads TopCurves,
        /// Bottom reads LeftSideCurves and Top reads RightSideCurves. Any other orientation,
        /// missing settings or a null main panel uses the direct mapping.
        /// </summary>
        internal static List<Curve> GetLayoutCurvesFromPanelSide(MainPanel mainPanel, SidePanel panel, FrameSide side)
        {
            List<Curve> concreteCantileversCurves = new List<Curve>();

            List<LayoutCurve> layoutCurves = null;

            if (mainPanel != null && mainPanel.AppliedSettings?.PanelSplit?.SplitOrientation == SplitDirection.Vertical)
            {
                switch (side)
                {
                    case FrameSide.Left:
                        layoutCurves = panel.LayoutProfile.BottomCurves;
                        break;
                    case FrameSide.Right:
                        layoutCurves = panel.LayoutProfile.TopCurves;
                        break;
                    case FrameSide.Bottom:
                        layoutCurves = panel.LayoutProfile.LeftSideCurves;
                        break;
                    case FrameSide.Top:
                        layoutCurves = panel.LayoutProfile.RightSideCurves;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (side)
                {
                    case FrameSide.Left:
                        layoutCurves = panel.LayoutProfile.LeftSideCurves;
                        break;
                    case FrameSide.Right:
                        layoutCurves = panel.LayoutProfile.RightSideCurves;
                        break;
                    case FrameSide.Bottom:
                        layoutCurves = panel.LayoutProfile.BottomCurves;
                        break;
                    case FrameSide.Top:
                        layoutCurves = panel.LayoutProfile.TopCurves;
                        break;
                }
            }

            foreach (var item in layoutCurves)
            {
                concreteCantileversCurves.Add(item.ModelCurveCurve);
            }
            return concreteCantileversCurves;
        }

        /// <summary>
        /// Finds the line the slab slopes along and the slope value for the panel's face. When the
        /// reversed face normal has no horizontal part, the face counts as flat: slope is 0 and
        /// slopeLine runs along BottomToTop. Otherwise slopeLine is an outer edge parallel to the
        /// projected reversed normal, or a constructed line if none is. slope is the tangent of the
        /// face's tilt, negated when the profile's lowest point, lowered by the host's base offset,
        /// is below the level plane.
        /// </summary>
        internal static void GetFloorPanelSlopeLineAndAngle(SidePanel panel, HostFaceM floorFaceM, Plane levelPlane, List<Curve> projectedLayoutProfileCurves, out double slope, out Line slopeLine)
        {
            List<Tuple<Curve, Line>> lines = GetLinesFromCurveEndPoints(projectedLayoutProfileCurves);

            XYZ slopeVector = floorFaceM.FaceVectors.Normal.Negate();

            // Exact zero test on the horizontal length of the reversed normal, so any tilt,
            // however small, takes the sloped branch.
            if (slopeVector.Get2DVector().GetLength() == 0)
            {
                CurveByDirectionComparer comparer = new CurveByDirectionComparer(floorFaceM.FaceVectors.LeftToRight);
                List<Tuple<Curve, Line>> verticalCurves = new List<Tuple<Curve, Line>>();
                foreach (Tuple<Curve, Line> item in lines)
                {
                    // In the flat case the slope line comes from outer edges parallel to
                    // BottomToTop in either sense; the first one after ordering by LeftToRight is
                    // turned to run along BottomToTop.
                    if (PointUtils.EqualsXYZ(item.Item2.Direction, floorFaceM.FaceVectors.BottomToTop) || PointUtils.EqualsXYZ(item.Item2.Direction.Negate(), floorFaceM.FaceVectors.BottomToTop))
                    {
                        verticalCurves.Add(item);
                    }
                }
                if (verticalCurves.Count > 0)
                {
                    var orderByLines = verticalCurves.OrderBy(k => (Curve)k.Item2, comparer).ToList();
                    var first = orderByLines.First().Item2;
                    if (PointUtils.EqualsXYZ(first.Direction.Negate(), floorFaceM.FaceVectors.BottomToTop))
                    {
                        first = first.ReverseLine();
                    }
                    slopeLine = first;
                }
                else
                {
                    slopeLine = null;
                    // Without such an edge, the line starts at the first point after sorting by
                    // LeftToRight and then BottomToTop, and extends one BottomToTop vector from
                    // it.
                    XYZ points = lines.Select(k => k.Item2).ToList().GetPointsOfLines().SortPointsByMultipleDirections(floorFaceM.FaceVectors.LeftToRight, floorFaceM.FaceVectors.BottomToTop).First();
                    slopeLine = LineUtils.NewLineBound(points, points + floorFaceM.FaceVectors.BottomToTop);
                }
                slope = 0;
                return;

            }


            List<Tuple<Curve, Line>> profileLines = GetLinesFromCurveEndPoints(panel.LayoutProfileCurves);
            XYZ levelLowestPoint = CurveUtils.GetPointsOfCurves(profileLines.Select(k => (Curve)k.Item2).ToList()).GetLowestPoint();
            XYZ levelHighestPoint = CurveUtils.GetPointsOfCurves(profileLines.Select(k => (Curve)k.Item2).ToList()).GetTopPoint();

            double floorBaseOffset = floorFaceM.ParentHostM.HostElement.GetParameterValueAsDouble(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);

            Plane normalPlane = PlaneUtils.NewPlane(floorFaceM.FaceVectors.Normal, XYZ.Zero);

            // Reference direction: a line from the profile's lowest point along the reversed
            // normal, projected onto the level plane; an outer edge parallel to it in either sense
            // is preferred as slopeLine.
            Line slopeLineTmp = (Line)ProjectionUtils.CurveProjectionOnPlane(LineUtils.NewLineBound(levelLowestPoint, levelLowestPoint + slopeVector), levelPlane);

            slopeLine = lines.Select(k => k.Item2).Where(l => PointUtils.IsTwoPointsEqual(l.Direction, slopeLineTmp.Direction) || PointUtils.IsTwoPointsEqual(l.Direction.Negate(), slopeLineTmp.Direction)).FirstOrDefault();

            if (slopeLine == null)
            {
                slopeLine = slopeLineTmp;
            }

            XYZ slopeLineStart = normalPlane.PointProjectionOnPlane(LineUtils.GetEndPoint(slopeLine, 0));
            XYZ slopeLineEnd = normalPlane.PointProjectionOnPlane(LineUtils.GetEndPoint(slopeLine, 1));
            XYZ slopeLineVector = VectorUtils.GetVector(slopeLineStart, slopeLineEnd);
            // slope is the tangent of the angle between the slope line and its projection onto the
            // face's plane. Example: a face tilted 30° about Y has normal (-0.5, 0, 0.866); the
            // direction (1, 0, 0) projects to (0.75, 0, 0.433), giving tan 30°, about 0.577.
            slope = Math.Tan(slopeLineVector.AngleTo(slopeLine.Direction));
            XYZ lowestProfilePoint = levelLowestPoint.GetPointWithZ(0);
            XYZ highestProfilePoint = levelHighestPoint.GetPointWithZ(0);
            Curve slopeCurve = slopeLine.Clone();
            slopeCurve.MakeUnbound();
            lowestProfilePoint = ProjectionUtils.GetPointProjectedPerpendicular(slopeCurve, lowestProfilePoint);
            highestProfilePoint = ProjectionUtils.GetPointProjectedPerpendicular(slopeCurve, highestProfilePoint);

            XYZ newVector = null;
            // Profile points are lowered by the host floor's base offset before they are compared
            // with the level plane.
            XYZ profileLowestPoint = levelLowestPoint - XYZ.BasisZ * floorBaseOffset;
            XYZ profileHighestPoint = levelHighestPoint - XYZ.BasisZ * floorBaseOffset;
            // If the lowered lowest point is below the level plane, slope is negated and the
            // direction runs from the highest profile point's foot to the lowest point's foot;
            // otherwise it runs from lowest to highest. Both feet are the points projected
            // perpendicularly onto the unbound slope line.
            if (DoubleUtilities.IsMoreAndNotEqual(levelPlane.Origin.Z, profileLowestPoint.Z))
            {
                slope = slope * -1;
                newVector = (lowestProfilePoint - highestProfilePoint).Normalize();
            }
            else
            {
                newVector = (highestProfilePoint - lowestProfilePoint).Normalize();
            }
            // slopeLine is reversed when its direction differs from newVector.
            if (!PointUtils.IsTwoPointsEqual(slopeLine.Direction, newVector))
            {
                slopeLine = slopeLine.ReverseLine();
            }
        }

        /// <summary>
        /// Pairs each curve with a line: the curve itself when it is a Line, otherwise the chord
        /// between its end points. Order and count match the input, so an arc contributes its
        /// chord.
        /// </summary>
        internal static List<Tuple<Curve, Line>> GetLinesFromCurveEndPoints(List<Curve> projectedLayoutProfileCurves)
        {
            List<Tuple<Curve, Line>> lines = new List<Tuple<Curve, Line>>();
            foreach (var curve in projectedLayoutProfileCurves)
            {
                Line line = null;
                if (curve is Line)
                {
                    line = (Line)curve;
                }
                else
                {
                    line = LineUtils.NewLineBound(curve.GetEndPoint(0), curve.GetEndPoint(1));
                }
                Tuple<Curve, Line> tupleLine = new Tuple<Curve, Line>(curve, line);
                lines.Add(tupleLine);
            }
            return lines;
        }

        /// <summary>
        /// Maps the flat panel settings into the four cantilever groups. The nested initializers
        /// set properties on the group objects the ConcreteCantileverSettings constructor already
        /// created, rather than creating new ones. Grid and General receive no support lengths, so
        /// those keep the constructor's values.
        /// </summary>
        internal static ConcreteCantileverSettings GetConcreteCantileverSettings(PanelSettings panelSettings)
        {
            return new ConcreteCantileverSettings()
            {
                General =
                {
                    ConcreteCantileverTop = panelSettings.ConcreteCantileverTopGeneral,
                    ConcreteCantileverBottom = panelSettings.ConcreteCantileverBottomGeneral,
                    ConcreteCantileverLeft = panelSettings.ConcreteCantileverLeftGeneral,
                    ConcreteCantileverRight = panelSettings.ConcreteCantileverRightGeneral
                },
                StructuralFraming =
                {
                    ConcreteCantileverTop = panelSettings.ConcreteCantileverTopStructuralFraming,
                    ConcreteCantileverBottom = panelSettings.ConcreteCantileverBottomStructuralFraming,
                    ConcreteCantileverLeft = panelSettings.ConcreteCantileverLeftStructuralFraming,
                    ConcreteCantileverRight = panelSettings.ConcreteCantileverRightStructuralFraming,
                    ConcreteCantileverStartSuportLength = panelSettings.ConcreteCantileverStartSupportLengthStructuralFraming,
                    ConcreteCantileverEndSuportLength = panelSettings.ConcreteCantileverEndSupportLengthStructuralFraming
                },
                StructuralWall =
                {
                    ConcreteCantileverTop = panelSettings.ConcreteCantileverTopStructuralWall,
                    ConcreteCantileverBottom = panelSettings.ConcreteCantileverBottomStructuralWall,
                    ConcreteCantileverLeft = panelSettings.ConcreteCantileverLeftStructuralWall,
                    ConcreteCantileverRight = panelSettings.ConcreteCantileverRightStructuralWall,
                    ConcreteCantileverStartSuportLength = panelSettings.ConcreteCantileverStartSupportLengthStructuralWall,
                    ConcreteCantileverEndSuportLength = panelSettings.ConcreteCantileverEndSupportLengthStructuralWall
                },
                Grid =
                {
                    ConcreteCantileverTop = panelSettings.ConcreteCantileverTopGrid,
                    ConcreteCantileverBottom = panelSettings.ConcreteCantileverBottomGrid,
                    ConcreteCantileverLeft = panelSettings.ConcreteCantileverLeftGrid,
                    ConcreteCantileverRight = panelSettings.ConcreteCantileverRightGrid
                }
            };
        }
    }
}
