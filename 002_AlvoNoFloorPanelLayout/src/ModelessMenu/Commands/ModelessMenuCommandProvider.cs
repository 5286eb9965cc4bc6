/*
 * Builds the command lists of several modeless menus, each as a new provider filled in a fixed
 * order of tool entries and separators. Each tool entry wraps a Func<UIApplication, Result>,
 * usually a command class's Execute. It registers that delegate under the command's name, with a
 * display name and tooltip looked up from Localization by that name and by the name plus a tooltip
 * suffix. Two entries point to instance methods instead; these rerun their command while it keeps
 * succeeding, and one of them toggles the static ShowOffsetForm flag across those runs.
 */
using System;
using System.Windows.Controls;
using Ac.Mui;
using AlvoNo.CommonControls.Models.Commands;
using AlvoNo.FloorPanelLayout.Commands;
using ByRoom = AlvoNo.FloorPanelLayout.Commands.ByRoom;
using Autodesk.Revit.UI;

namespace AlvoNo.FloorPanelLayout.ModelessMenu.Commands
{
    public class ModelessMenuCommandProvider : ActionCommandProvider
    {
        public ModelessMenuCommandProvider()
        {
            InitCommands();
        }

        private void InitCommands()
        {
        }

        /// <summary>
        /// Overload for entries without an icon; it forwards a null image to the full overload.
        /// </summary>
        public void AddToolCommandAction(Func<UIApplication, Result> toolCommandItem, string name, string displayName, string tooltip)
        {
            AddToolCommandAction(toolCommandItem, name, displayName, tooltip, null);
        }

        /// <summary>
        /// Adapts a tool delegate to the inherited AddCommand. When the entry runs, the delegate is
        /// called with the Application of the argument AddCommand passes in, and the delegate's
        /// Result is what the lambda returns.
        /// </summary>
        public void AddToolCommandAction(Func<UIApplication, Result> toolCommandItem, string name, string displayName, string tooltip, Image icon)
        {
            AddCommand(name, displayName, tooltip, icon,
                       x => toolCommandItem.Invoke(x.Application));
        }

        /// <summary>
        /// Returns a new provider for the split menu; this instance is not changed, so the caller
        /// must use the returned object. The entries form eight groups divided by seven separators,
        /// and the order of calls is the order in which the entries are added.
        /// </summary>
        public ModelessMenuCommandProvider GetCommandProvider()
        {
            var commandProvider = new ModelessMenuCommandProvider();

            // The entry name is nameof the command class, so renaming a class also changes its
            // entry name and both Localization keys. For example, cSplit looks up "cSplit" and
            // "cSplitTooltip".
            commandProvider.AddToolCommandAction(cShowMainSplitSettings.Execute, nameof(cShowMainSplitSettings),
                Localization.GetString(nameof(cShowMainSplitSettings)),
                Localization.GetString(nameof(cShowMainSplitSettings) + "Tooltip"));
            commandProvider.AddToolCommandAction(cSplitSide.Execute, nameof(cSplitSide), Localization.GetString(nameof(cSplitSide)),
                Localization.GetString(nameof(cSplitSide) + "Tooltip"));
            commandProvider.AddToolCommandAction(cSplit.Execute, nameof(cSplit), Localization.GetString(nameof(cSplit)),
                Localization.GetString(nameof(cSplit) + "Tooltip"));
            // Each AddSeparator call places a divider at exactly this point in the sequence,
            // between the preceding and following entries.
            commandProvider.AddSeparator();

            commandProvider.AddToolCommandAction(cShowPanelSplitSettings.Execute, nameof(cShowPanelSplitSettings),
                Localization.GetString(nameof(cShowPanelSplitSettings)),
                Localization.GetString(nameof(cShowPanelSplitSettings) + "Tooltip"));
            commandProvider.AddToolCommandAction(cSplitFaceBySegments.Execute, nameof(cSplitFaceBySegments),
                Localization.GetString(nameof(cSplitFaceBySegments)),
                Localization.GetString(nameof(cSplitFaceBySegments) + "Tooltip"));
            commandProvider.AddToolCommandAction(cSplitBySegments.Execute, nameof(cSplitBySegments),
                Localization.GetString(nameof(cSplitBySegments)),
                Localization.GetString(nameof(cSplitBySegments) + "Tooltip"));
            commandProvider.AddSeparator();

            commandProvider.AddToolCommandAction(cUpdateSplitFloorFaceBySegments.Execute, nameof(cUpdateSplitFloorFaceBySegments),
                Localization.GetString(nameof(cUpdateSplitFloorFaceBySegments)),
                Localization.GetString(nameof(cUpdateSplitFloorFaceBySegments) + "Tooltip"));
            commandProvider.AddToolCommandAction(cUpdateSplitFloorBySegments.Execute, nameof(cUpdateSplitFloorBySegments),
                Localization.GetString(nameof(cUpdateSplitFloorBySegments)),
                Localization.GetString(nameof(cUpdateSplitFloorBySegments) + "Tooltip"));
            commandProvider.AddSeparator();

            commandProvider.AddToolCommandAction(cModifySidePanelsLayout.Execute, nameof(cModifySidePanelsLayout),
                Localization.GetString(nameof(cModifySidePanelsLayout)),
                Localization.GetString(nameof(cModifySidePanelsLayout) + "Tooltip"));
            commandProvider.AddToolCommandAction(cUpdateSplitFloorFaceWithLastSettings.Execute, nameof(cUpdateSplitFloorFaceWithLastSettings),
                Localization.GetString(nameof(cUpdateSplitFloorFaceWithLastSettings)),
                Localization.GetString(nameof(cUpdateSplitFloorFaceWithLastSettings) + "Tooltip"));
            commandProvider.AddSeparator();

            commandProvider.AddToolCommandAction(cAllignSplitByOne.Execute, nameof(cAllignSplitByOne), Localization.GetString(nameof(cAllignSplitByOne)),
                Localization.GetString(nameof(cAllignSplitByOne) + "Tooltip"));
            commandProvider.AddToolCommandAction(cAllignSplitsByTwo.Execute, nameof(cAllignSplitsByTwo),
                Localization.GetString(nameof(cAllignSplitsByTwo)),
                Localization.GetString(nameof(cAllignSplitsByTwo) + "Tooltip"));
            commandProvider.AddSeparator();

            commandProvider.AddToolCommandAction(cDeleteLayoutFromRegion.Execute, nameof(cDeleteLayoutFromRegion),
                Localization.GetString(nameof(cDeleteLayoutFromRegion)), Localization.GetString(nameof(cDeleteLayoutFromRegion) + "Tooltip"));
            commandProvider.AddToolCommandAction(cDeleteLayoutFromSide.Execute, nameof(cDeleteLayoutFromSide),
                Localization.GetString(nameof(cDeleteLayoutFromSide)),
                Localization.GetString(nameof(cDeleteLayoutFromSide) + "Tooltip"));
            commandProvider.AddToolCommandAction(cDeleteLayoutFromFloor.Execute, nameof(cDeleteLayoutFromFloor),
                Localization.GetString(nameof(cDeleteLayoutFromFloor)),
                Localization.GetString(nameof(cDeleteLayoutFromFloor) + "Tooltip"));
            commandProvider.AddSeparator();

            commandProvider.AddToolCommandAction(cSplitPanelByMiddle.Execute, nameof(cSplitPanelByMiddle), Localization.GetString(nameof(cSplitPanelByMiddle)),
                Localization.GetString(nameof(cSplitPanelByMiddle) + "Tooltip"));
            commandProvider.AddToolCommandAction(cSplitPanelByMaximalSpacing.Execute, nameof(cSplitPanelByMaximalSpacing), Localization.GetString(nameof(cSplitPanelByMaximalSpacing)),
                Localization.GetString(nameof(cSplitPanelByMaximalSpacing) + "Tooltip"));
            commandProvider.AddToolCommandAction(cSplitPanelByArrayFromMiddle.Execute, nameof(cSplitPanelByArrayFromMiddle), Localization.GetString(nameof(cSplitPanelByArrayFromMiddle)),
                Localization.GetString(nameof(cSplitPanelByArrayFromMiddle) + "Tooltip"));
            commandProvider.AddToolCommandAction(cSplitPanelByMiddleAndArray.Execute, nameof(cSplitPanelByMiddleAndArray), Localization.GetString(nameof(cSplitPanelByMiddleAndArray)),
                Localization.GetString(nameof(cSplitPanelByMiddleAndArray) + "Tooltip"));
            // This entry wraps the instance method of the provider that builds the menu, not of
            // the new commandProvider, and it uses literal keys. Its tooltip key ends in "ToolTip"
            // rather than "Tooltip", so the resource must use that spelling.
            commandProvider.AddToolCommandAction(SplitPanelByFirstSelectedWithOffsetPanels, "cSplitPanelByFirstToSecondWithOffset",
                Localization.GetString("cSplitPanelByFirstToSecondWithOffset"), Localization.GetString("cSplitPanelByFirstToSecondWithOffsetToolTip"));
            commandProvider.AddToolCommandAction(cSplitPanelByFirstToSecond.Execute, nameof(cSplitPanelByFirstToSecond),
                Localization.GetString(nameof(cSplitPanelByFirstToSecond)), Localization.GetString(nameof(cSplitPanelByFirstToSecond) + "Tooltip"));
            commandProvider.AddToolCommandAction(cSplitPanelFromBothEnds.Execute, nameof(cSplitPanelFromBothEnds), Localization.GetString(nameof(cSplitPanelFromBothEnds)),
                Localization.GetString(nameof(cSplitPanelFromBothEnds) + "Tooltip"));
            commandProvider.AddSeparator();

            // JoinPanels is also bound to this instance and reruns cJoinPanels while it succeeds.
            // Its entry name and keys still come from nameof(cJoinPanels). No separator follows,
            // so this is the last entry of the menu.
            commandProvider.AddToolCommandAction(JoinPanels, nameof(cJoinPanels),
                Localization.GetString(nameof(cJoinPanels)), Localization.GetString(nameof(cJoinPanels) + "Tooltip"));
            
            return commandProvider;
        }

        /// <summary>
        /// Returns a new provider for the support menu: five add entries, then show, update and
        /// delete groups, four groups divided by three separators.
        /// </summary>
        public ModelessMenuCommandProvider GetSupportCommandProvider()
        {
            var commandProvider = new ModelessMenuCommandProvider();

            commandProvider.AddToolCommandAction(cAddFloorSupports.Execute, nameof(cAddFloorSupports), Localization.GetString(nameof(cAddFloorSupports)),
                Localization.GetString(nameof(cAddFloorSupports) + "Tooltip"));
            commandProvider.AddToolCommandAction(cAddOneFloorSupport.Execute, nameof(cAddOneFloorSupport),
                Localization.GetString(nameof(cAddOneFloorSupport)),
                Localization.GetString(nameof(cAddOneFloorSupport) + "Tooltip"));
            // The two inner-support entries look up tooltips with the "ToolTip" suffix, unlike the
            // other entries in this menu, so their resources must use that spelling.
            commandProvider.AddToolCommandAction(cAddInnerFloorSupport.Execute, nameof(cAddInnerFloorSupport), Localization.GetString(nameof(cAddInnerFloorSupport)),
                Localization.GetString(nameof(cAddInnerFloorSupport) + "ToolTip"));
            commandProvider.AddToolCommandAction(cAddInnerJoinedFloorSupports.Execute, nameof(cAddInnerJoinedFloorSupports), Localization.GetString(nameof(cAddInnerJoinedFloorSupports)),
                Localization.GetString(nameof(cAddInnerJoinedFloorSupports) + "ToolTip"));
            commandProvider.AddToolCommandAction(cAddTwoFloorSupports.Execute, nameof(cAddTwoFloorSupports), Localization.GetString(nameof(cAddTwoFloorSupports)),
                Localization.GetString(nameof(cAddTwoFloorSupports) + "Tooltip"));
            commandProvider.AddSeparator();

            commandProvider.AddToolCommandAction(cShowSelectedFloorSupports.Execute, nameof(cShowSelectedFloorSupports), Localization.GetString(nameof(cShowSelectedFloorSupports)),
                Localization.GetString(nameof(cShowSelectedFloorSupports) + "Tooltip"));
            commandProvider.AddSeparator();

            commandProvider.AddToolCommandAction(cUpdateFloorSupports.Execute, nameof(cUpdateFloorSupports),
                Localization.GetString(nameof(cUpdateFloorSupports)), Localization.GetString(nameof(cUpdateFloorSupports) + "Tooltip"));
            commandProvider.AddSeparator();

            commandProvider.AddToolCommandAction(cDeleteAllFloorSupports.Execute, nameof(cDeleteAllFloorSupports),
                Localization.GetString(nameof(cDeleteAllFloorSupports)), Localization.GetString(nameof(cDeleteAllFloorSupports) + "Tooltip"));
            commandProvider.AddToolCommandAction(cDeleteSelectedFloorSupports.Execute, nameof(cDeleteSelectedFloorSupports), Localization.GetString(nameof(cDeleteSelectedFloorSupports)),
                Localization.GetString(nameof(cDeleteSelectedFloorSupports) + "Tooltip"));

            return commandProvider;
        }

        /// <summary>
        /// Returns a new provider for the panel creation menu in seven groups divided by six
        /// separators: settings, creating side and floor panels, inserting holes, modifying,
        /// updating, deleting, and joining split panels.
        /// </summary>
        public ModelessMenuCommandProvider GetCreatePanelCommandProvider()
        {
            var commandProvider = new ModelessMenuCommandProvider();

            commandProvider.AddToolCommandAction(cShowPanelSettings.Execute, nameof(cShowPanelSettings), Localization.GetString(nameof(cShowPanelSettings)),
                Localization.GetString(nameof(cShowPanelSettings) + "Tooltip"));
            commandProvider.AddSeparator();

            commandProvider.AddToolCommandAction(cCreateAllSidePanels.Execute, nameof(cCreateAllSidePanels), Localization.GetString(nameof(cCreateAllSidePanels)),
                Localization.GetString(nameof(cCreateAllSidePanels) + "Tooltip"));
            commandProvider.AddToolCommandAction(cCreateAllFloorPanels.Execute, nameof(cCreateAllFloorPanels), Localization.GetString(nameof(cCreateAllFloorPanels)),
                Localization.GetString(nameof(cCreateAllFloorPanels) + "Tooltip"));
            commandProvider.AddSeparator();

            commandProvider.AddToolCommandAction(cInserHoles.Execute, nameof(cInserHoles), Localization.GetString(nameof(cInserHoles)),
                Localization.GetString(nameof(cInserHoles) + "Tooltip"));

            commandProvider.AddSeparator();
            commandProvider.AddToolCommandAction(cModifySideCreatedPanels.Execute, nameof(cModifySideCreatedPanels),
                Localization.GetString(nameof(cModifySideCreatedPanels)), Localization.GetString(nameof(cModifySideCreatedPanels) + "Tooltip"));
            commandProvider.AddToolCommandAction(cModifyPanelLayout.Execute, nameof(cModifyPanelLayout),
                Localization.GetString(nameof(cModifyPanelLayout)), Localization.GetString(nameof(cModifyPanelLayout) + "Tooltip"));
            commandProvider.AddSeparator();

            commandProvider.AddToolCommandAction(cUpdateSideCreatedPanels.Execute, nameof(cUpdateSideCreatedPanels), Localization.GetString(nameof(cUpdateSideCreatedPanels)),
                Localization.GetString(nameof(cUpdateSideCreatedPanels) + "Tooltip"));
            commandProvider.AddToolCommandAction(cUpdateSideCreatedPanelsForWholeFloor.Execute, nameof(cUpdateSideCreatedPanelsForWholeFloor), Localization.GetString(nameof(cUpdateSideCreatedPanelsForWholeFloor)),
                Localization.GetString(nameof(cUpdateSideCreatedPanelsForWholeFloor) + "Tooltip"));
            commandProvider.AddSeparator();

            commandProvider.AddToolCommandAction(cDeleteAllSidePanels.Execute, nameof(cDeleteAllSidePanels), Localization.GetString(nameof(cDeleteAllSidePanels)),
                Localization.GetString(nameof(cDeleteAllSidePanels) + "Tooltip"));
            commandProvider.AddToolCommandAction(cDeleteAllFloorPanels.Execute, nameof(cDeleteAllFloorPanels), Localization.GetString(nameof(cDeleteAllFloorPanels)),
                Localization.GetString(nameof(cDeleteAllFloorPanels) + "Tooltip"));

            commandProvider.AddSeparator();
            commandProvider.AddToolCommandAction(cJoinSplitedPanels.Execute, nameof(cJoinSplitedPanels), Localization.GetString(nameof(cJoinSplitedPanels)),
                Localization.GetString(nameof(cJoinSplitedPanels) + "Tooltip"));

            return commandProvider;
        }

        /// <summary>
        /// Returns a new provider for the by-room menu. It uses commands reached through the ByRoom
        /// alias: configuration, placing and modifying floors, then after one separator the two
        /// gravity point entries.
        /// </summary>
        public ModelessMenuCommandProvider GetPlaceByRoomCommandsProvider()
        {
            var commandProvider = new ModelessMenuCommandProvider();

            // nameof on an aliased type yields only the type name, so the keys are
            // "cFloorPlacementConfiguration" and "cFloorPlacementConfigurationTooltip", without
            // any ByRoom prefix.
            commandProvider.AddToolCommandAction(ByRoom.cFloorPlacementConfiguration.Execute, nameof(ByRoom.cFloorPlacementConfiguration),
                Localization.GetString(nameof(ByRoom.cFloorPlacementConfiguration)), Localization.GetString(nameof(ByRoom.cFloorPlacementConfiguration) + "Tooltip"));
            commandProvider.AddToolCommandAction(ByRoom.cPlaceFloor.Execute, nameof(ByRoom.cPlaceFloor), Localization.GetString(nameof(ByRoom.cPlaceFloor)),
                Localization.GetString(nameof(ByRoom.cPlaceFloor) + "Tooltip"));
            commandProvider.AddToolCommandAction(ByRoom.cModifyPlacedFloors.Execute, nameof(ByRoom.cModifyPlacedFloors),
                Localization.GetString(nameof(ByRoom.cModifyPlacedFloors)), Localization.GetString(nameof(ByRoom.cModifyPlacedFloors) + "Tooltip"));
            commandProvider.AddSeparator();

            commandProvider.AddToolCommandAction(ByRoom.cInsertGravityPoints.Execute, nameof(ByRoom.cInsertGravityPoints),
                Localization.GetString(nameof(ByRoom.cInsertGravityPoints)), Localization.GetString(nameof(ByRoom.cInsertGravityPoints) + "Tooltip"));
            commandProvider.AddToolCommandAction(ByRoom.cInsertOneGravityPoint.Execute, nameof(ByRoom.cInsertOneGravityPoint), Localization.GetString(nameof(ByRoom.cInsertOneGravityPoint)),
                Localization.GetString(nameof(ByRoom.cInsertOneGravityPoint) + "Tooltip"));

            return commandProvider;
        }

        /// <summary>
        /// Runs cJoinPanels and calls itself again after each success, so joining repeats until a
        /// run returns anything other than Succeeded. Each repeat is a nested call whose result is
        /// discarded. The caller therefore receives the first run's result: Succeeded if that run
        /// succeeded, whatever the later runs return.
        /// </summary>
        public Result JoinPanels(UIApplication uiApp)
        {
            var result = cJoinPanels.Execute(uiApp);

            if (result == Result.Succeeded)
            {
                JoinPanels(uiApp);
            }

            return result;
        }

        /// <summary>
        /// Static, so it is shared by every provider instance. It is false while a chain of offset
        /// split runs is repeating, and it is set back to true on the run that ends the chain.
        /// </summary>
        public static bool ShowOffsetForm = true;

        /// <summary>
        /// Repeats the offset split in the same way as JoinPanels and returns the first run's
        /// result. If the flag was true beforehand, only the first run of a chain starts with it
        /// true, because each success clears it before the nested repeat.
        /// </summary>
        public Result SplitPanelByFirstSelectedWithOffsetPanels(UIApplication uiApp)
        {
            var result = cSplitPanelByFirstToSecondWithOffset.Execute(uiApp);

            if (result == Result.Succeeded)
            {
                // Cleared before the recursive call, so the next run already sees false.
                ShowOffsetForm = false;
                SplitPanelByFirstSelectedWithOffsetPanels(uiApp);
            }
            else
            {
                // Reached once per chain, on the run that ends it, so the flag is restored even
                // when the very first run does not succeed.
                ShowOffsetForm = true;
            }

            return result;
        }
    }
}
