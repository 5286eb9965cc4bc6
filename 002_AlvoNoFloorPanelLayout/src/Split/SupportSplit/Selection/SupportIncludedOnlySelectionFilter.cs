/*
 * Restricts picking to elements whose UniqueId is in a given list, whatever their type; references
 * are always allowed.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Selection
{
    public class SupportIncludedOnlySelectionFilter : ISelectionFilter
    {
        /// <summary>
        /// Stored by reference, not copied, so entries the caller adds or removes later change what
        /// the filter accepts; each check is a linear Contains over the list.
        /// </summary>
        private List<string> _includedGuids;
        public SupportIncludedOnlySelectionFilter(List<string> includedWallGuids)
        {
            if(includedWallGuids == null)
            {
                throw new ArgumentNullException(nameof(includedWallGuids));
            }

            this._includedGuids = includedWallGuids;
        }

        public bool AllowElement(Element element)
        {
            return IsIncluded(element);
        }

        private bool IsIncluded(Element element)
        {
            return _includedGuids.Contains(element.UniqueId);
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
}
