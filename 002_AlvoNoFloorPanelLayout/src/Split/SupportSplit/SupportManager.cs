/*
 * Attaches supports to a floor, splits the floor's slab shape along them, and stores the result as
 * info on the floor. The edge commands follow the same order of steps. They pick a floor, load its
 * stored info and drop edge infos whose support no longer resolves in the document. They then
 * reset the slab shape through CreateUserCreatedSplitLines, regenerate, and pass candidates to the
 * private Add, which recomputes split lines, adds creases and saves or deletes the info. The
 * inner-support commands leave the slab shape alone and append InnerSupportInfo entries to the
 * stored info.
 */
namespace AlvoNo.FloorPanelLayout.Split.SupportSplit
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;
    using Ac.Mui;
    using AlvoNo.FloorPanelLayout.Helpers;
    using AlvoNo.FloorPanelLayout.Split.SupportSplit.Comparers;
    using AlvoNo.FloorPanelLayout.Split.SupportSplit.Enums;
    using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance;
    using AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance.Schemas;
    using AlvoNo.FloorPanelLayout.Split.SupportSplit.Selection;
    using AlvoNo.FloorPanelLayout.Split.SupportSplit.SlabShape;
    using AlvoNo.ElementUtils;
    using AlvoNo.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class SupportManager
    {
        /// <summary>
        /// Set once in the constructor. Every command reaches the active Document and Selection
        /// through it.
        /// </summary>
        private UIDocument _uIdoc;

        public SupportManager(UIDocument uIdoc)
        {
            // Rejecting null here means no later member needs to check the UIDocument.
            if (uIdoc == null)
            {
                throw new ArgumentNullException(nameof(uIdoc));
            }

            _uIdoc = uIdoc;
        }

        /// <summary>
        /// Runs one selection round for the given creation method. It returns false when no floor
        /// is picked or nothing is selected; in both cases the slab shape is left unchanged.
        /// Otherwise it returns true, even when the private Add ends up deleting the stored info.
        /// </summary>
        public bool Add(CreationMethod creationMethod, SupportType supportType)
        {
            Floor floor = FloorPicker.PickFloor(_uIdoc, "messageSelectFloor");

            if (floor == null)
            {
                return false;
            }

            // The info is read before selecting, so the group number and the supports excluded
            // from selection reflect what is already stored.
            var info = PersistanceSchema.GetOrInitFromElement(floor);
            // Every support picked in this call gets the same group number. DeleteSelected later
            // uses that number to find the partner of an AddTwo pick.
            var newGlubNumber = FloorSupportInfoManager.GetNextGroupNumber(info);
            // Edge infos are dropped here when their support UniqueId no longer resolves. Dropped
            // infos are not rebuilt, so their split lines vanish at the next save.
            var existingEdgeInfos = info.EdgeInfos
                .Where(i => _uIdoc.Document.GetElement(i.Support.Guid) != null)
                .ToList();

            // Returning before any slab shape change means a cancelled pick leaves the floor
            // exactly as it was.
            var selectedElements = GetSelectedElementsByCreationMethod(creationMethod, existingEdgeInfos);
            if (selectedElements.Count == 0)
            {
                return false;
            }

            // Resets the slab shape, keeping only the creases that GetUserCreatedCreaseInfos
            // returns for the existing infos. The support split lines can then be recomputed from
            // scratch, and the Regenerate below makes the reset visible before they are computed.
            CreateUserCreatedSplitLines(floor, existingEdgeInfos);

            _uIdoc.Document.Regenerate();

            // New candidates carry the creation method and the new group number. Existing supports
            // are rebuilt from their stored edge infos instead.
            var candidateSupportInfos = CandidateSupportInfoManager.GetConvertedFromSupportInfos(SupportInfoManager.GetFromElements(selectedElements, supportType), creationMethod, newGlubNumber);
            var edgeCandidateSupportInfos = CandidateSupportInfoManager.GetFromEdgeInfos(_uIdoc.Document, existingEdgeInfos);

            // Existing supports must be in this list too: the private Add replaces info.EdgeInfos
            // rather than merging, so any support left out would lose its edge info.
            var allCandidateInfos = new List<CandidateSupportInfo>();
            allCandidateInfos.AddRange(edgeCandidateSupportInfos);
            allCandidateInfos.AddRange(candidateSupportInfos);
            
            Add(
                floor,
                info,
                allCandidateInfos);
            
            return true;
        }

        /// <summary>
        /// Repeats single-support picks on one floor until a pick returns nothing. Each pass
        /// rebuilds and saves on its own. The method returns true whenever a floor was picked, even
        /// if nothing was added.
        /// </summary>
        public bool AddOne(SupportType supportType)
        {
            Floor floor = FloorPicker.PickFloor(_uIdoc, "messageSelectFloor");

            if (floor == null)
            {
                return false;
            }

            ulong groupNumber = 0;
            while (true)
            {
                // The info is re-read on every pass because the previous pass saved new info.
                // Without this, the support just added would not be excluded and would get no
                // fresh group number.
                var info = PersistanceSchema.GetOrInitFromElement(floor);
                // Because the re-read info already holds the earlier passes, each support picked
                // in this loop gets its own group number.
                groupNumber = FloorSupportInfoManager.GetNextGroupNumber(info);
                var existingEdgeInfos = info.EdgeInfos
                    .Where(i => _uIdoc.Document.GetElement(i.Support.Guid) != null)
                    .ToList();

                var selectedElements = GetSelectedElementsByCreationMethod(CreationMethod.AddOne, existingEdgeInfos);
                if (selectedElements.Count == 0)
                {
                    // An empty pick ends the loop. Supports from earlier passes stay saved.
                    break;
                }

                CreateUserCreatedSplitLines(floor, existingEdgeInfos);

                _uIdoc.Document.Regenerate();

                var candidateSupportInfos = CandidateSupportInfoManager.GetConvertedFromSupportInfos(SupportInfoManager.GetFromElements(selectedElements, supportType), CreationMethod.AddOne, groupNumber);
                var edgeCandidateSupportInfos = CandidateSupportInfoManager.GetFromEdgeInfos(_uIdoc.Document, existingEdgeInfos);

                var allCandidateInfos = new List<CandidateSupportInfo>();
                allCandidateInfos.AddRange(edgeCandidateSupportInfos);
                allCandidateInfos.AddRange(candidateSupportInfos);

                Add(
                    floor,
                    info,
                    allCandidateInfos);
            }

            return true;
        }

        /// <summary>
        /// Recomputes and stores edge infos for the full candidate list. If neither a split line
        /// nor a linked support comes out, the stored info is deleted and nothing is saved; the
        /// slab keeps only what the caller's reset left. Otherwise the split lines become creases
        /// and info.EdgeInfos is replaced, then sorted and saved.
        /// </summary>
        private void Add(Floor floor, FloorSupportInfo info, IList<CandidateSupportInfo> candidateSupportInfos)
        {
            var preEdgeInfosOfSplitLines = PreEdgeInfoManager.GetSplitLinesFromCandidateInfos(floor, candidateSupportInfos);
            // Candidates are matched to split lines by support Guid. Example: with candidates A, B
            // and C, and split lines for A and C, this list is [B]; B is then checked for linking
            // against the lines of A and C.
            var notFoundCandidateSupportInfos = candidateSupportInfos
                .Where(si => !preEdgeInfosOfSplitLines.Any(ei => si.SupportInfo.Support.Guid == ei.Support.Guid))
                .ToList();
            var linkedSupports = PreEdgeInfoManager.GetLinkedSupports(floor, preEdgeInfosOfSplitLines.Select(i => i.EdgeLine).ToList(), notFoundCandidateSupportInfos);

            if (preEdgeInfosOfSplitLines.Count == 0 && linkedSupports.Count == 0)
            {
                PersistanceSchema.DeleteAllFrom(floor);
                return;
            }

            // Only split-line infos become creases. Linked supports are stored in the info but add
            // no crease to the slab.
            CreateEdges(floor, preEdgeInfosOfSplitLines);
            _uIdoc.Document.Regenerate();

            // Assigning a new list discards whatever edge infos the info held before. The linked
            // supports are appended after the split-line infos.
            info.EdgeInfos = EdgeInfoManager.GetConvertedFromPreEdgeInfo(preEdgeInfosOfSplitLines);
            info.EdgeInfos.AddRange(EdgeInfoManager.GetConvertedFromPreEdgeInfo(linkedSupports));
            // List.Sort is not stable, so infos with the same group number may change their
            // relative order.
            info.EdgeInfos.Sort(new EdgeInfoByGroupNumberComparer());
            
            PersistanceSchema.SaveInfo(floor, info);
        }

        /// <summary>
        /// Returns the picked support elements, or an empty list when the pick is cancelled. A
        /// CreationMethod value other than the three handled here matches no case and also yields
        /// an empty list.
        /// </summary>
        private IList<Element> GetSelectedElementsByCreationMethod(CreationMethod creationMethod, IList<EdgeInfo> oldEdgeInfos)
        {
            var selectedElements = new List<Element>();
            // Distinct is needed because one support can own several edge infos. Passing these
            // Guids to the filter keeps already used supports out of the pick.
            var existingSupportingelemetIds = oldEdgeInfos
                .Select(e => e.Support.Guid)
                .Distinct()
                .ToList();

            SupportSelector supportSelector = null;
            switch (creationMethod)
            {
                case CreationMethod.AddOne:
                    {
                        supportSelector = new SupportSelector(_uIdoc, new SupportWithExcludedSelectionFilter(existingSupportingelemetIds), Localization.GetString("messageSelectSupports"));
                        var nthElement = supportSelector.SelectOne();
                        if (nthElement != null)
                        {
                            selectedElements.Add(nthElement);
                        }

                        break;
                    }

                case CreationMethod.AddTwo:
                    {
                        supportSelector = new SupportSelector(_uIdoc, new SupportWithExcludedSelectionFilter(existingSupportingelemetIds), Localization.GetString("messageSelectFirstSupport"));
                        var nthElement = supportSelector.SelectOne();
                        if (nthElement != null)
                        {
                            // The same selector and filter are reused for the second pick; only
                            // the prompt changes.
                            supportSelector.Prompt = Localization.GetString("messageSelectSecondSupport");
                            var mthElement = supportSelector.SelectOne();
                            // Both elements are added only when both picks succeed. A single pick
                            // yields an empty list, so the caller stops before touching the slab.
                            if (mthElement != null)
                            {
                                selectedElements.Add(nthElement);
                                selectedElements.Add(mthElement);
                            }
                        }

                        break;
                    }

                case CreationMethod.AddMany:
                    {
                        supportSelector = new SupportSelector(_uIdoc, new SupportWithExcludedSelectionFilter(existingSupportingelemetIds), Localization.GetString("messageSelectSupports"));
                        // Every element returned by the multi-pick is taken. An empty result makes
                        // the caller return false.
                        selectedElements.AddRange(supportSelector.Select().ToList());

                        break;
                    }
            }

            return selectedElements;
        }

        /// <summary>
        /// Adds one inner support as stored info only; the slab shape is not edited. It returns
        /// false on a missing floor, a cancelled pick, empty intermediate results or any exception.
        /// </summary>
        public bool AddInnerSupport()
        {
            try
            {
                Floor floor = FloorPicker.PickFloor(_uIdoc, "messageSelectFloor");
                if (floor == null)
                {
                    return false;
                }

                var floorInfo = PersistanceSchema.GetOrInitFromElement(floor);
                var newGlubNumber = FloorSupportInfoManager.GetNextGroupNumber(floorInfo);

                // Edge and inner support Guids are combined, so a support already used either way
                // cannot be picked again. The existing inner curves are also passed to the pick.
                var existingSupportGuids = floorInfo.ExsitingEdgeSupportGuids();
                existingSupportGuids.AddRange(floorInfo.ExsitingInnerSupportGuids());

                var innerSupportInfo = SupportSelector.SelectInnerSupport(_uIdoc, floor, existingSupportGuids, floorInfo.ExsitingInnerSupportCurves());
                if (innerSupportInfo == null)
                {
                    return false;
                }

                var initialInnerEdgeInfos = PreEdgeInfoManager.GetInitialSplitLinesForInnerSupportInfo(new List<SupportInfo>() { innerSupportInfo }, newGlubNumber);
                if (initialInnerEdgeInfos.IsNullOrEmpty())
                {
                    return false;
                }

                // The stored edge infos are turned into projected split lines. The new inner lines
                // are resolved against these lines and the floor.
                var projectedExistingPreEdgeInfos = PreEdgeInfoManager.GetSplitLinesFromCandidateInfoAndProjected(CandidateSupportInfoManager.GetFromEdgeInfos(_uIdoc.Document, floorInfo.EdgeInfos));
                var innerEdgeInfoLinks = PreEdgeInfoManager.GetInnerWithExtendedLocationByEdgesAndSupports(floor, initialInnerEdgeInfos, projectedExistingPreEdgeInfos);
                if (innerEdgeInfoLinks.IsNullOrEmpty())
                {
                    return false;
                }

                // The entries are appended to the existing inner supports, and the save below
                // persists them without regenerating.
                floorInfo.InnerSupports.AddRange(EdgeInfoManager.GetConvertedToInnerSupportsFromPreEdgeInfo(innerEdgeInfoLinks));

                PersistanceSchema.SaveInfo(floor, floorInfo);

                return true;
            }
            catch
            {
            }

            // Reached after any exception in the try block. Because the exception is swallowed, a
            // failure returns the same false as a cancelled pick.
            return false;
        }

        /// <summary>
        /// Picks two inner supports and stores them together as one joined InnerSupportInfo entry.
        /// It needs exactly two resolved links; any other result stores nothing and returns false.
        /// </summary>
        public bool AddTwoJoinedInnerSupport()
        {
            try
            {
                Floor floor = FloorPicker.PickFloor(_uIdoc, "messageSelectFloor");
                if (floor == null)
                {
                    return false;
                }

                var floorInfo = PersistanceSchema.GetOrInitFromElement(floor);
                var newGlubNumber = FloorSupportInfoManager.GetNextGroupNumber(floorInfo);

                var existingSupportGuids = floorInfo.ExsitingEdgeSupportGuids();
                existingSupportGuids.AddRange(floorInfo.ExsitingInnerSupportGuids());

                var selectedInnerSupports = SupportSelector.SelectTwoInnerSupportForJoinedSplitLine(_uIdoc, floor, existingSupportGuids, floorInfo.ExsitingInnerSupportCurves());
                if (selectedInnerSupports == null)
                {
                    return false;
                }

                var initialInnerEdgeInfos = PreEdgeInfoManager.GetInitialSplitLinesForInnerSupportInfo(selectedInnerSupports, newGlubNumber);
                if (initialInnerEdgeInfos.IsNullOrEmpty())
                {
                    return false;
                }

                var projectedExistingPreEdgeInfos = PreEdgeInfoManager.GetSplitLinesFromCandidateInfoAndProjected(CandidateSupportInfoManager.GetFromEdgeInfos(_uIdoc.Document, floorInfo.EdgeInfos));
                var innerEdgeInfoLinks = PreEdgeInfoManager.GetInnerWithExtendedLocationByEdgesAndSupports(floor, initialInnerEdgeInfos, projectedExistingPreEdgeInfos);
                // Exactly two links are required, one per picked support. The conversion below
                // merges them into a single entry.
                if (innerEdgeInfoLinks.IsNullOrEmpty() || innerEdgeInfoLinks.Count != 2)
                {
                    return false;
                }

                floorInfo.InnerSupports.Add(EdgeInfoManager.GetConvertedToOneInnerSupportFromPreEdgeInfo(innerEdgeInfoLinks));

                PersistanceSchema.SaveInfo(floor, floorInfo);

                return true;
            }
            catch
            {
            }

            return false;
        }


        /// <summary>
        /// Repeats inner-support picks until one returns nothing, saving after each success. The
        /// group number is fetched only while it is still 0, so every inner support added in this
        /// session shares one number. If GetNextGroupNumber itself returns 0, the number is fetched
        /// again on the next pass.
        /// </summary>
        public bool AddInnerSupports()
        {
            try
            {
                Floor floor = FloorPicker.PickFloor(_uIdoc, "messageSelectFloor");
                if (floor != null)
                {
                    ulong newGlubNumber = 0;
                    while (true)
                    {
                        // The info is re-read each pass, so supports saved in the previous pass
                        // are excluded from the next pick.
                        var floorInfo = PersistanceSchema.GetOrInitFromElement(floor);
                        if (newGlubNumber == 0)
                        {
                            newGlubNumber = FloorSupportInfoManager.GetNextGroupNumber(floorInfo);
                        }

                        var existingSupportGuids = floorInfo.ExsitingEdgeSupportGuids();
                        existingSupportGuids.AddRange(floorInfo.ExsitingInnerSupportGuids());

                        var innerSupportInfos = SupportSelector.SelectInnerSupports(_uIdoc, floor, existingSupportGuids, floorInfo.ExsitingInnerSupportCurves());
                        if (innerSupportInfos.IsNullOrEmpty())
                        {
                            break;
                        }

                        var initialInnerEdgeInfos = PreEdgeInfoManager.GetInitialSplitLinesForInnerSupportInfo(innerSupportInfos, newGlubNumber);
                        if (initialInnerEdgeInfos.IsNullOrEmpty())
                        {
                            // Nothing is saved for this pass; the loop goes straight back to
                            // another pick.
                            continue;
                        }

                        var projectedExistingPreEdgeInfos = PreEdgeInfoManager.GetSplitLinesFromCandidateInfoAndProjected(CandidateSupportInfoManager.GetFromEdgeInfos(_uIdoc.Document, floorInfo.EdgeInfos));
                        var innerEdgeInfoLinks = PreEdgeInfoManager.GetInnerWithExtendedLocationByEdgesAndSupports(floor, initialInnerEdgeInfos, projectedExistingPreEdgeInfos);
                        if (innerEdgeInfoLinks.IsNullOrEmpty())
                        {
                            continue;
                        }

                        floorInfo.InnerSupports.AddRange(EdgeInfoManager.GetConvertedToInnerSupportsFromPreEdgeInfo(innerEdgeInfoLinks));

                        PersistanceSchema.SaveInfo(floor, floorInfo);
                    }

                    // Returned once the loop ends on an empty pick, even if no pass saved
                    // anything.
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        public bool Update()
        {
            Floor floor = FloorPicker.PickFloor(_uIdoc, "messageSelectFloor");

            if (floor == null)
            {
                return false;
            }

            UpdateAllSupportsForFloor(floor);

            return true;
        }
        /// <summary>
        /// Recomputes every stored support for the floor: edge supports through the reset-and-Add
        /// path, then inner supports, then one final save. Internal so the static
        /// UpdateFloorSupports can call it on a floor it was handed.
        /// </summary>
        internal void UpdateAllSupportsForFloor(Floor floor)
        {
            var info = PersistanceSchema.GetOrInitFromElement(floor);
            var filteredEdgeInfos = info.EdgeInfos
                .Where(i => _uIdoc.Document.GetElement(i.Support.Guid) != null)
                .ToList();

            CreateUserCreatedSplitLines(floor, filteredEdgeInfos);
            _uIdoc.Document.Regenerate();

            var candidateSupportInfos = CandidateSupportInfoManager.GetFromEdgeInfos(_uIdoc.Document, filteredEdgeInfos);

            Add(floor, info, candidateSupportInfos);
            // Inner supports are updated after Add because they are projected against
            // info.EdgeInfos, which Add has just replaced.
            UpdateInnerSupports(floor, info);

            PersistanceSchema.SaveInfo(floor, info);
        }
        /// <summary>
        /// Rebuilds the inner supports from their current elements and the current edge lines. An
        /// entry is dropped when any of its supports is invalid or when either resolving step
        /// yields nothing. One link gives a plain entry; several links give one joined entry, so
        /// joined pairs stay joined. If no inner support Guids are stored, the list is left
        /// untouched.
        /// </summary>
        private void UpdateInnerSupports(Floor floor, FloorSupportInfo info)
        {
            if (!info.ExsitingInnerSupportGuids().IsNullOrEmptyIList())
            {
                var projectedSplitLines = PreEdgeInfoManager.GetSplitLinesFromCandidateInfoAndProjected(CandidateSupportInfoManager.GetFromEdgeInfos(_uIdoc.Document, info.EdgeInfos));
                var innerSupports = new List<InnerSupportInfo>();
                foreach (var inner in info.InnerSupports)
                {
                    // All() means a single invalid support drops the whole entry, including the
                    // other half of a joined pair.
                    if (inner.Supports.All(x => SupportSelectionUtils.IsValidInnerSupport(CollectorUtils.GetElement(_uIdoc.Document, x.Guid))))
                    {
                        var supportElems = new List<Element>();
                        foreach (var supp in inner.Supports)
                        {
                            supportElems.Add(CollectorUtils.GetElement(_uIdoc.Document, supp.Guid));
                        }

                        var initialInnerEdgeInfos = PreEdgeInfoManager.GetInitialSplitLinesForInnerSupportInfoByExisting(
                                SupportInfoManager.GetFromElements(supportElems, SupportType.Inner), info.InnerSupports);
                        if (!initialInnerEdgeInfos.IsNullOrEmpty())
                        {
                            var innerEdgeInfoLinks = PreEdgeInfoManager.GetInnerWithExtendedLocationByEdgesAndSupports(floor, initialInnerEdgeInfos, projectedSplitLines);
                            if (!innerEdgeInfoLinks.IsNullOrEmpty())
                            {
                                if (innerEdgeInfoLinks.Count == 1)
                                {
                                    innerSupports.AddRange(EdgeInfoManager.GetConvertedToInnerSupportsFromPreEdgeInfo(innerEdgeInfoLinks));
                                }
                                else
                                {
                                    innerSupports.Add(EdgeInfoManager.GetConvertedToOneInnerSupportFromPreEdgeInfo(innerEdgeInfoLinks));
                                }
                            }
                        }
                    }
                }

                // The list is replaced wholesale, so entries that failed any check above are gone
                // after the caller saves.
                info.InnerSupports = innerSupports;
            }
        }

        /// <summary>
        /// Removes all stored supports from a floor chosen with PickSplitedFloor. It resets the
        /// slab shape, keeping the creases that GetUserCreatedCreaseInfos returns for the
        /// Split-type edge infos, and then deletes the stored info.
        /// </summary>
        public bool DeleteAll()
        {
            Floor floor = FloorPicker.PickSplitedFloor(_uIdoc, "messageSelectFloor");

            if (floor == null)
            {
                return false;
            }

            var info = PersistanceSchema.GetInfoFromElement(floor);

            var originEdgeInfos = info.EdgeInfos;
            // Clearing EdgeInfos only changes the local object; the info is deleted below, not
            // saved.
            info.EdgeInfos = new List<EdgeInfo>();

            var editor = new SlabShapeSplitLineEditor(floor);
            // Only Split-type edge infos are passed here. CreateUserCreatedSplitLines passes every
            // edge info.
            var userCreatedCreaseInfos = editor.GetUserCreatedCreaseInfos(originEdgeInfos.Where(i => i.EdgeType == EdgeType.Split));

            editor.Reset();
            editor.Add(userCreatedCreaseInfos);

            PersistanceSchema.DeleteAllFrom(floor);

            return true;
        }

        /// <summary>
        /// Removes the picked supports. Selection is limited to supports already stored, both edge
        /// and inner. The remaining edge supports are then rebuilt through the private Add, which
        /// also persists the inner-support removal below.
        /// </summary>
        public bool DeleteSelected()
        {
            Floor floor = FloorPicker.PickFloor(_uIdoc, "messageSelectFloor");

            if (floor == null)
            {
                return false;
            }

            var info = PersistanceSchema.GetOrInitFromElement(floor);
            var originEdgeInfos = info.EdgeInfos
                .Where(i => DoesElementExist(i.Support.Guid))
                .ToList();
            var existingSupportingelemetIds = info.EdgeInfos
                .Select(e => e.Support.Guid)
                .Distinct()
                .ToList();

            existingSupportingelemetIds.AddRange(info.ExsitingInnerSupportGuids());

            var supportSelector = new SupportSelector(_uIdoc, new SupportIncludedOnlySelectionFilter(existingSupportingelemetIds), Localization.GetString("messageSelectSupports"));
            var selectedElements = supportSelector.Select().ToList();
            if (selectedElements.Count == 0)
            {
                return false;
            }

            // A joined inner support is removed whole if any one of its supports is picked.
            info.InnerSupports.RemoveAll(x => x.Supports.Any(s => selectedElements.Any(e => e.UniqueId == s.Guid)));

            CreateUserCreatedSplitLines(floor, originEdgeInfos);

            _uIdoc.Document.Regenerate();

            var edgeInfosToRemove = originEdgeInfos.Where(sl => selectedElements.Any(e => e.UniqueId == sl.Support.Guid)).ToList();
            // Pulls in AddTwo partners. Example: A and B were added with AddTwo under group 5.
            // Picking only A puts A's infos in edgeInfosToRemove, so every info in group 5, from A
            // and B alike, lands here and both supports are removed. Supports added with AddOne or
            // AddMany are removed only when they are picked themselves.
            var edgeInfosToReserve = originEdgeInfos
                .Where(oe => edgeInfosToRemove.Any(re => re.GroupNumber == oe.GroupNumber && re.CreationMethod == CreationMethod.AddTwo)).ToList();

            var guidsToRemoveBy = new List<string>();
            guidsToRemoveBy.AddRange(edgeInfosToRemove.Select(e => e.Support.Guid).Distinct().ToList());
            guidsToRemoveBy.AddRange(edgeInfosToReserve.Select(e => e.Support.Guid).Distinct().ToList());

            // Keeps only edge infos whose support Guid is neither picked nor an AddTwo partner.
            // These are the only supports the private Add will rebuild.
            var filteredEdgeInfos = originEdgeInfos.Where(i => !guidsToRemoveBy.Any(g => g == i.Support.Guid)).ToList();
            var candidateSupportInfos = CandidateSupportInfoManager.GetFromEdgeInfos(_uIdoc.Document, filteredEdgeInfos);

            // If nothing remains, the private Add deletes the stored info instead of saving.
            Add(floor, info, candidateSupportInfos);

            return true;
        }

        /// <summary>
        /// Resets the slab shape, keeping only the creases that GetUserCreatedCreaseInfos returns
        /// for the given edge infos. Callers run it before regenerating and recomputing support
        /// split lines.
        /// </summary>
        private static void CreateUserCreatedSplitLines(Floor floor, List<EdgeInfo> oldEdgeInfos)
        {
            var editor = new SlabShapeSplitLineEditor(floor);
            var userCreatedCreaseInfos = editor.GetUserCreatedCreaseInfos(oldEdgeInfos);

            editor.Reset();
            editor.Add(userCreatedCreaseInfos);
        }

        /// <summary>
        /// Adds one crease per pre-edge line on top of the current slab shape. An empty list
        /// returns without creating an editor.
        /// </summary>
        private void CreateEdges(Floor floor, IList<PreEdgeInfo> infos)
        {
            if (infos.Count == 0)
            {
                return;
            }

            var editor = new SlabShapeSplitLineEditor(floor);
            foreach (var info in infos)
            {
                var creaseInfo = new CreaseInfo(info.EdgeLine);
                editor.Add(creaseInfo);
            }
        }

        /// <summary>
        /// Document.GetElement with a string looks the element up by UniqueId, which is what the
        /// support Guid fields hold.
        /// </summary>
        private bool DoesElementExist(string guid)
        {
            return _uIdoc.Document.GetElement(guid) != null;
        }

        /// <summary>
        /// Replaces the current selection with every stored edge or inner support that still
        /// exists; missing ones are skipped. It returns true even when none are found, which leaves
        /// the selection empty.
        /// </summary>
        public bool ShowSelected()
        {
            Floor floor = FloorPicker.PickSplitedFloor(_uIdoc, "messageSelectFloor");

            if (floor == null)
            {
                return false;
            }

            var info = PersistanceSchema.GetInfoFromElement(floor);

            var ids = new List<ElementId>();
            var elementIds = info.EdgeInfos.Select(i => i.Support.Guid).Distinct().ToList();
            elementIds.AddRange(info.ExsitingInnerSupportGuids());

            foreach (var elemetId in elementIds)
            {
                var element = _uIdoc.Document.GetElement(elemetId);
                if (element != null)
                {
                    ids.Add(element.Id);
                }
            }

            _uIdoc.Selection.SetElementIds(ids);

            return true;
        }

        /// <summary>
        /// Static entry point for callers without an instance. A HostObject that is not a Floor
        /// becomes null through the as cast. Any exception from the update is swallowed, so the
        /// caller gets no signal of failure.
        /// </summary>
        public static void UpdateFloorSupports(UIDocument uiDoc, Autodesk.Revit.DB.HostObject floor)
        {
            try
            {
                SupportManager supportManager = new SupportManager(uiDoc);
                supportManager.UpdateAllSupportsForFloor(floor as Autodesk.Revit.DB.Floor);

                uiDoc.Document.Regenerate();
            }
            catch
            {
            }
        }
    }
}
