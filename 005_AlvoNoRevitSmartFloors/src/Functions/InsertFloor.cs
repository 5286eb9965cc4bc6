using AlvoNo.Revit.SmartFloors.Common;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Linq;

namespace AlvoNo.Revit.SmartFloors.Functions
{
    /// <summary>
    /// Inserts a panel group: the panels' outlines between the supports (PointsCollector), then
    /// one floor per panel with its smart floor record, span direction and void spacing
    /// (InsertionFunction).
    /// </summary>
    public class InsertFloor
    {
        /// <summary>
        /// The void-spacing family cut at each panel joint; empty for none.
        /// </summary>
        public string VoidName { get; set; } = string.Empty;

        /// <summary>
        /// Set when a panel would be longer than the maximum panel length; nothing is inserted.
        /// </summary>
        public bool toShort;

        /// <summary>
        /// Set when one of the four supports is missing; nothing is inserted.
        /// </summary>
        public bool noSupports;

        /// <summary>
        /// Inserts the group's panels. The cast-in-place position is stored with the layout so an
        /// update lays the group out the same way; with onlyAtDistance only the panel ending at
        /// boundingDistance along the layout is built.
        /// </summary>
        public void InsertFloors(UIApplication uiApp, string castInPlacePosition, FloorInsertionInformation floorInformation, string groupId,
            InsertionSupportInformation insertionInformation, double boundingDistance = 0, bool onlyAtDistance = false)
        {
            toShort = false;
            noSupports = false;
            Document document = uiApp.ActiveUIDocument.Document;
            floorInformation.castInPlacePosition = castInPlacePosition ?? string.Empty;

            List<PointCollection> contour = new PointsCollector().GetTopBottomPoints(document, floorInformation, document.Application.Create);
            if (insertionInformation.panelLength > 0 && contour.Any(p => p.top != null && p.bottom != null && p.bottom.DistanceTo(p.top) > insertionInformation.panelLength + 1e-6))
            {
                toShort = true;
                return;
            }

            var insertion = new InsertionFunction(uiApp, floorInformation, contour, groupId, insertionInformation) { VoidName = VoidName };
            insertion.InsertSmartFloors(boundingDistance, onlyAtDistance);
            noSupports = insertion.noSupports;
        }
    }
}
