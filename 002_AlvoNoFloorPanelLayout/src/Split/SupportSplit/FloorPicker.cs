/*
 * Prompts the user to pick one element in the model through a selection filter and returns it as a
 * Floor. The two static helpers differ only in the filter they use: any floor, or a floor accepted
 * by the split-floor filter. Both take a localization key and show the string it resolves to as
 * the prompt. The constructor rejects a null document or filter, but accepts a null prompt.
 */
using System;
using AlvoNo.FloorPanelLayout.Split.SupportSplit.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using AlvoNo.ElementUtils;
using Ac.Mui;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit
{
    internal class FloorPicker
    {
        private UIDocument _uIdocument;
        private string _prompt;
        private ISelectionFilter _selectionFilter;

        public FloorPicker(UIDocument uIdocument, ISelectionFilter selectionFilter, string prompt)
        {
            if (uIdocument == null)
            {
                throw new ArgumentNullException("uIdocument");
            }
            if (selectionFilter == null)
            {
                throw new ArgumentNullException("selectionFilter");
            }

            _uIdocument = uIdocument;
            _prompt = prompt;
            _selectionFilter = selectionFilter;
        }

        /// <summary>
        /// The as cast returns null when the selection returns nothing or an element that is not a
        /// Floor.
        /// </summary>
        public Floor Pick()
        {
            return SelectionUtils.PromptUserToSelectInModel(_uIdocument, ObjectType.Element, _selectionFilter, _prompt, true) as Floor;
        }

        /// <summary>
        /// mlSelectMessage is a localization key, not the prompt text itself.
        /// </summary>
        public static Floor PickFloor(UIDocument uIdoc, string mlSelectMessage)
        {
            var floorSelectionFilter = new FloorSelectionFilter();

            var floorPicker = new FloorPicker(uIdoc, floorSelectionFilter, Localization.GetString(mlSelectMessage));
            var directionFloor = floorPicker.Pick();

            return directionFloor;
        }

        public static Floor PickSplitedFloor(UIDocument uIdoc, string mlSelectMessage)
        {
            var floorSelectionFilter = new SplitedFloorSelectionFilter();

            var floorPicker = new FloorPicker(uIdoc, floorSelectionFilter, Localization.GetString(mlSelectMessage));
            var directionFloor = floorPicker.Pick();

            return directionFloor;
        }
    }
}
