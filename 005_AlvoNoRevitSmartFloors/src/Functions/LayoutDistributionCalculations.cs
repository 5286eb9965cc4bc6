/*
 * Turns four supports (base, end, layout beginning and layout end), each a wall, a reference
 * plane, a grid or an element of category -2000530, -2000220 or -2001320, into a floor contour at
 * one level, and works out how many panels of a given width fit across it.
 * CalculateDistributionForWall flattens each support line to the level with GetWallLinesForContour
 * and intersects the lines into a quadrilateral. GetMoveVector finds the inside of each side,
 * GetMovedLineForSupportElement shifts each support line, and GetIntersections tests the shifted
 * contour. A failed check returns false and shows a localized message unless updateAll is set.
 * Success refreshes the fields read through the Get properties; the static helpers keep no state.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Creation;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlvoNo.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using Ac.Mui;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Utilities.Extensions;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Line = Autodesk.Revit.DB.Line;
using System.Windows.Forms;
using Document = Autodesk.Revit.DB.Document;

namespace AlvoNo.Revit.SmartFloors.Functions
{
    /// <summary>
    /// Calculations for two bearing walls overlapping if exists
    /// </summary>
    public class LayoutDistributionCalculations
    {
        /// <summary>
        /// These three are overwritten at the start of each CalculateDistributionForWall call, and
        /// only the UI document's Application is used further, passed into
        /// FloorInsertionInformation.
        /// </summary>
        private UIApplication _uiApp;
        private Document _document;
        private UIDocument _uidoc;

        /// <summary>
        /// Panel count used by the last successful run: the caller's count, or the maximum when the
        /// caller passed -1 or 0 or when an offset change met a loaded layout.
        /// </summary>
        private int _numberOfFloorsToInsert;
        /// <summary>
        /// Whole number of panels of panelWidth that fit in the contour width; a ratio that is just
        /// under an integer, within the three-decimal tolerance used below, counts as that integer.
        /// </summary>
        private int _maxNumberOfFloorsToInsert;
        /// <summary>
        /// Residual gap, the contour width minus the used count times panelWidth; for example width
        /// 10 with 8 panels of 1.2 leaves 0.4.
        /// </summary>
        private double _hole;
        /// <summary>
        /// Contour width, measured from the middle of the shifted layout-beginning line along the
        /// panel direction to the farther layout-end corner.
        /// </summary>
        private double _length;
        /// <summary>
        /// False when the two shifted layout lines are parallel within a 0.0001 cross-product
        /// tolerance, true otherwise; exposed through GetParallel.
        /// </summary>
        private bool notParallel;
        /// <summary>
        /// The layout-end corner of the final contour whose projection onto the panel direction
        /// lies farther from the layout start.
        /// </summary>
        private XYZ _lastPoint;
        /// <summary>
        /// Starts true, is cleared when the inside of a side can't be found or when the order test
        /// fails, and is set back to true once the order test passes.
        /// </summary>
        private bool _properOrder = true;
        /// <summary>
        /// Starts true, and this class only ever sets it to false: when the layout lines are not
        /// parallel and the contour side on the end support is longer than the side on the base
        /// support.
        /// </summary>
        private bool topShorter = true;
        /// <summary>
        /// Set to true when the base and layout lines fail to meet at four corners, whether or not
        /// updateAll is set.
        /// </summary>
        public bool _WrongSelection;
        /// <summary>
        /// These four flags start true. Each is set to false by the offset test for its own contour
        /// side (layout beginning, layout end, base support, end support), and only in the branch
        /// that shows the message.
        /// </summary>
        public bool LayoutBeginningOffsetError = true;
        public bool LayoutEndOffsetError = true;
        public bool StartOffsetError = true;
        public bool EndOffsetError = true;
        /// <summary>
        /// Panel points along the middle layout line; cleared at the start of each run and replaced
        /// by the PointsCollector result on success.
        /// </summary>
        private List<LayoutPoints> _pointListOfPanels = new List<LayoutPoints>();
        /// <summary>
        /// Result bundle built only at the end of a successful run, so a failed run keeps the
        /// previous value.
        /// </summary>
        private FloorInsertionInformation _floorInformation;

        /// <summary>
        /// GetFloorInformation
        /// </summary>
        public FloorInsertionInformation GetFloorInformation => _floorInformation;

        /// <summary>
        /// GetOrderOK
        /// </summary>
        public bool GetOrderOK => _properOrder;

        /// <summary>
        /// GetNumberOfFloorsToInsert
        /// </summary>
        public int GetNumberOfFloorsToInsert => _numberOfFloorsToInsert;

        /// <summary>
        /// GetMaxNumberOfFloorsToInsert
        /// </summary>
        public int GetMaxNumberOfFloorsToInsert => _maxNumberOfFloorsToInsert;

        /// <summary>
        /// GetLength
        /// </summary>
        public double GetLength => _length;

        /// <summary>
        /// GetHole
        /// </summary>
        public double GetHole => _hole;

        /// <summary>
        /// GetParallel
        /// </summary>
        public bool GetParallel => notParallel;

        /// <summary>
        /// GetTopShorter
        /// </summary>
        public bool GetTopShorter => topShorter;

        /// <summary>
        /// get Points for panels on midle line
        /// </summary>
        public List<LayoutPoints> GetMidleLineLayoutPoints => _pointListOfPanels;

        /// <summary>
        /// GetLastPoint
        /// </summary>
        public XYZ GetLastPoint => _lastPoint;

        /// <summary>
        /// Calculations for distribution.
        /// </summary>
        public bool CalculateDistributionForWall(UIApplication uiApp, string position, int numberOfFloorPanels,
            InsertionSupportInformation insertionInformation, bool updateAll, bool offsetChanged, bool isLoaded)
        {
            // Builds the contour in stages and returns false at the first stage that fails.
            // Messages appear only when updateAll is false, so repeated updates run silently. The
            // width, the counts, the hole, the points and the bundle are written only after every
            // check has passed.
            _uiApp = uiApp;
            _document = uiApp.ActiveUIDocument.Document;
            // The new UI document is used only to reach its Application further down.
            _uidoc = new UIDocument(_document);
            var creationApp = _document.Application.Create;

            // All contour geometry is placed at this height, the level's project elevation plus
            // the floor offset; for example 3.0 plus 0.25 gives 3.25.
            var levelElevation = insertionInformation.level.ProjectElevation + insertionInformation.floorOffset;

            // If any of the four supports is missing, nothing is computed and the method returns
            // false without a message.
            if (insertionInformation.baseSupport != null && insertionInformation.endSupport != null &&
                insertionInformation.layoutBeginingSupport != null && insertionInformation.layoutEndSupport != null)
            {
                // For each support this holds the bound line flattened to the level, its start,
                // end and middle points, and the unflattened support line. Set 1 is the base
                // support, set 2 the end support, set 3 the layout beginning and set 4 the layout
                // end.
                Line line = null;
                XYZ startPoint = null, endPoint = null, middlePoint = null;
                Line unboundLine = null;

                Line line2 = null;
                XYZ startPoint2 = null, endPoint2 = null, middlePoint2 = null;
                Line unboundLine2 = null;

                Line line3 = null;
                XYZ startPoint3 = null, endPoint3 = null, middlePoint3 = null;
                Line unboundLine3 = null;

                Line line4 = null;
                XYZ startPoint4 = null, endPoint4 = null, middlePoint4 = null;
                Line unboundLine4 = null;

                // Cleared before validation so that a failed run leaves no panel points from an
                // earlier run.
                _pointListOfPanels.Clear();

                try
                {
                    // Any exception while a support is read lands in the catch. One example is a
                    // curve that is not a Line, where the as-cast gives null and the next
                    // GetEndPoint call throws. This message is shown even when updateAll is set.
                    GetWallLinesForContour(insertionInformation.baseSupport, creationApp, levelElevation, ref line,
                        ref startPoint,
                        ref endPoint, ref middlePoint, ref unboundLine);
                    GetWallLinesForContour(insertionInformation.endSupport, creationApp, levelElevation, ref line2,
                        ref startPoint2, ref endPoint2, ref middlePoint2, ref unboundLine2);
                    GetWallLinesForContour(insertionInformation.layoutBeginingSupport, creationApp, levelElevation,
                        ref line3,
                        ref startPoint3, ref endPoint3, ref middlePoint3, ref unboundLine3);
                    GetWallLinesForContour(insertionInformation.layoutEndSupport, creationApp, levelElevation, ref line4,
                        ref startPoint4, ref endPoint4, ref middlePoint4, ref unboundLine4);
                }
                catch
                {
                    // The progress display is hidden before the modal error box opens; every
                    // message branch below does the same.
                    ProgressUtilities.Hide();
                    MessageBox.Show(Localization.GetString("messageWrongContour"),
                        CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }


                //create bound line for contour lines
                var applicationServices = _uidoc.Application.Application;
                // Unbound copies let the base and end lines be intersected with the layout lines
                // beyond their drawn ends, so supports that stop short of each other still produce
                // corners.
                var unboundBasLine = LineUtils.MakeLineUnbound(line);
                var unboundBasLineCorrected = LineUtils.MakeLineUnbound(line2);

                var unboundLayoutLine1 = LineUtils.MakeLineUnbound(line3);
                var unboundLayoutLine2 = LineUtils.MakeLineUnbound(line4);

                // Plan normal, used later to turn the panel direction into its in-plan
                // perpendicular.
                var normalVector = XYZ.BasisZ;

                // Corners 1 and 2 lie on the base line where the layout-beginning and layout-end
                // lines cross it; corners 3 and 4 lie on the end line at the same two crossings.
                var cornerPoint1 = IntersectionUtils.GetLinesIntersectionPoint(unboundBasLine,
                    unboundLayoutLine1);
                var cornerPoint2 = IntersectionUtils.GetLinesIntersectionPoint(unboundBasLine,
                    unboundLayoutLine2);
                var cornerPoint3 = IntersectionUtils.GetLinesIntersectionPoint(unboundBasLineCorrected,
                    unboundLayoutLine1);
                var cornerPoint4 = IntersectionUtils.GetLinesIntersectionPoint(unboundBasLineCorrected,
                    unboundLayoutLine2);

                // A null corner means a base or end line and a layout line did not intersect, for
                // example because they are parallel.
                if (cornerPoint1 == null || cornerPoint2 == null || cornerPoint3 == null || cornerPoint4 == null)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongContour"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // Set regardless of updateAll; only the message depends on it.
                    _WrongSelection = true;
                    return false;
                }

                IntersectionResultArray ints = null;
                // Coincident lines would give a degenerate contour, so each of the four base/end
                // and layout pairs is rejected when Intersect reports Equal. The intersection
                // results themselves are not used.
                var comp = unboundBasLine.Intersect(unboundLayoutLine1, out ints);
                if (comp == SetComparisonResult.Equal)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongContourEqualLines"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return false;
                }

                ints = null;
                comp = unboundBasLine.Intersect(unboundLayoutLine2, out ints);
                if (comp == SetComparisonResult.Equal)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongContourEqualLines"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return false;
                }

                ints = null;
                comp = unboundBasLineCorrected.Intersect(unboundLayoutLine1, out ints);
                if (comp == SetComparisonResult.Equal)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongContourEqualLines"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return false;
                }

                ints = null;
                comp = unboundBasLineCorrected.Intersect(unboundLayoutLine2, out ints);
                if (comp == SetComparisonResult.Equal)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongContourEqualLines"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return false;
                }

                // Corners closer than 0.0001 collapse one side of the quadrilateral, for instance
                // when both layout lines cross the base line at the same point.
                if (cornerPoint1.DistanceTo(cornerPoint3) < 0.0001 || cornerPoint2.DistanceTo(cornerPoint4) < 0.0001 ||
                    cornerPoint3.DistanceTo(cornerPoint4) < 0.0001 || cornerPoint1.DistanceTo(cornerPoint2) < 0.0001)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageLinesToShort"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return false;
                }

                //create hole elements graph
                var sideLine1OfFloor = LineUtils.NewLineBound(cornerPoint1, cornerPoint2);
                // Sides in order: 1 on the base line, 2 on the end line, 3 on the layout-beginning
                // line, 4 on the layout-end line.
                var sideLine2OfFloor = LineUtils.NewLineBound(cornerPoint3, cornerPoint4);
                var sideLine3OfFloor = LineUtils.NewLineBound(cornerPoint1, cornerPoint3);
                var sideLine4OfFloor = LineUtils.NewLineBound(cornerPoint2, cornerPoint4);

                // Unbound versions of the sides, each compared next with the support line it was
                // built from.
                var unboundsideLine1OfFloor = LineUtils.MakeLineUnbound(sideLine1OfFloor);
                var unboundsideLine2OfFloor = LineUtils.MakeLineUnbound(sideLine2OfFloor);
                var unboundsideLine3OfFloor = LineUtils.MakeLineUnbound(sideLine3OfFloor);
                var unboundsideLine4OfFloor = LineUtils.MakeLineUnbound(sideLine4OfFloor);

                //board lines error detection
                ints = null;
                // Any comparison result other than Equal or Disjoint between a side and its own
                // support line is reported as a wrong contour.
                comp = unboundsideLine1OfFloor.Intersect(line, out ints);
                if (comp != SetComparisonResult.Equal && comp != SetComparisonResult.Disjoint)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongContour"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return false;
                }

                ints = null;
                comp = unboundsideLine2OfFloor.Intersect(line2, out ints);
                if (comp != SetComparisonResult.Equal && comp != SetComparisonResult.Disjoint)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongContour"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return false;
                }

                ints = null;
                comp = unboundsideLine3OfFloor.Intersect(line3, out ints);
                if (comp != SetComparisonResult.Equal && comp != SetComparisonResult.Disjoint)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongContour"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return false;
                }

                ints = null;
                comp = unboundsideLine4OfFloor.Intersect(line4, out ints);
                if (comp != SetComparisonResult.Equal && comp != SetComparisonResult.Disjoint)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongContour"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return false;
                }


                // The list order must match the indexes 0 to 3 passed to GetMoveVector, so that
                // each side skips itself when crossings are counted.
                var listOfSideLines = new List<Line>();
                listOfSideLines.Add(sideLine1OfFloor);
                listOfSideLines.Add(sideLine2OfFloor);
                listOfSideLines.Add(sideLine3OfFloor);
                listOfSideLines.Add(sideLine4OfFloor);

                //initial points for offset
                XYZ direction1 = null;
                XYZ direction2 = null;
                XYZ direction3 = null;
                XYZ direction4 = null;

                // Each move vector is the unit direction from a side toward the inside of the
                // quadrilateral; direction1 to direction4 receive the crossing point it was found
                // from.
                var moveVector = GetMoveVector(sideLine1OfFloor, listOfSideLines, 0, creationApp, false,
                    ref direction1);
                var moveVector2 = GetMoveVector(sideLine2OfFloor, listOfSideLines, 1, creationApp, false,
                    ref direction2);
                var moveVector3 = GetMoveVector(sideLine3OfFloor, listOfSideLines, 2, creationApp, false,
                    ref direction3);
                var moveVector4 = GetMoveVector(sideLine4OfFloor, listOfSideLines, 3, creationApp, false,
                    ref direction4);

                // A null vector means that neither perpendicular from that side's midpoint crossed
                // the other sides an odd number of times. This is reported as a wrong order, and
                // _properOrder is cleared regardless of updateAll.
                if (moveVector == null || moveVector2 == null || moveVector3 == null || moveVector4 == null)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongOrder"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    _properOrder = false;
                    return false;
                }

                //bearing walls lines offset
                Line lineMoved1OfBaseWall = null;
                // The base support line is shifted inward by half its thickness and then back by
                // the base imposition; the other three supports below get the same treatment with
                // their own impositions.
                GetMovedLineForSupportElement(moveVector, insertionInformation.baseSupport,
                    insertionInformation.baseImposition, creationApp, line, ref applicationServices,
                    ref lineMoved1OfBaseWall);

                // The same order failure is repeated when no crossing point was recorded for this
                // side.
                if (direction1 == null)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongOrder"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    _properOrder = false;
                    return false;
                }

                Line lineMoved2OfBaseWall = null;
                GetMovedLineForSupportElement(moveVector2, insertionInformation.endSupport,
                    insertionInformation.endImposition, creationApp, line2, ref applicationServices,
                    ref lineMoved2OfBaseWall);

                if (direction2 == null)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongOrder"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    _properOrder = false;
                    return false;
                }

                //layout walls lines offset
                Line lineMoved3OfBaseWall = null;
                GetMovedLineForSupportElement(moveVector3, insertionInformation.layoutBeginingSupport,
                    insertionInformation.layoutBeginingImposition, creationApp, line3, ref applicationServices,
                    ref lineMoved3OfBaseWall);
                if (direction3 == null)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongOrder"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    _properOrder = false;
                    return false;
                }

                // Panels run along the inside direction of the layout-beginning side, that is,
                // from the layout beginning toward the layout end.
                var directionOfPanels = moveVector3;

                Line lineMoved4OfBaseWall = null;
                GetMovedLineForSupportElement(moveVector4, insertionInformation.layoutEndSupport,
                    insertionInformation.layoutEndImposition, creationApp, line4, ref applicationServices,
                    ref lineMoved4OfBaseWall);
                if (direction4 == null)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongOrder"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    _properOrder = false;
                    return false;
                }

                //offsetLines for contour
                var offsetCurve1Unbound = LineUtils.MakeLineUnbound(lineMoved1OfBaseWall);
                // The shifted lines are unbound again and intersected in the same pairing as the
                // first corners to give the final contour corners.
                var offsetCurve2Unbound = LineUtils.MakeLineUnbound(lineMoved2OfBaseWall);
                var offsetCurve3UnboundLayout = LineUtils.MakeLineUnbound(lineMoved3OfBaseWall);
                var offsetCurve4UnboundLayout = LineUtils.MakeLineUnbound(lineMoved4OfBaseWall);

                var cornerPoint1Final =
                    IntersectionUtils.GetLinesIntersectionPoint(offsetCurve1Unbound, offsetCurve3UnboundLayout
                    );
                var cornerPoint2Final =
                    IntersectionUtils.GetLinesIntersectionPoint(offsetCurve1Unbound, offsetCurve4UnboundLayout
                    );
                var cornerPoint3Final =
                    IntersectionUtils.GetLinesIntersectionPoint(offsetCurve2Unbound, offsetCurve3UnboundLayout
                    );
                var cornerPoint4Final =
                    IntersectionUtils.GetLinesIntersectionPoint(offsetCurve2Unbound, offsetCurve4UnboundLayout
                    );

                // A null here means two shifted lines no longer meet.
                if (cornerPoint1Final == null || cornerPoint2Final == null || cornerPoint3Final == null ||
                    cornerPoint4Final == null)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageContourNotFound"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return false;
                }

                // The same 0.0001 collapse test as for the first corners, now applied to the
                // shifted contour.
                if (cornerPoint1Final.DistanceTo(cornerPoint3Final) < 0.0001 ||
                    cornerPoint2Final.DistanceTo(cornerPoint4Final) < 0.0001 ||
                    cornerPoint3Final.DistanceTo(cornerPoint4Final) < 0.0001 ||
                    cornerPoint1Final.DistanceTo(cornerPoint2Final) < 0.0001)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageLinesToShort"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return false;
                }

                //os ohwata
                var offsetCurveOs1 = LineUtils.NewLineBound(cornerPoint1Final, cornerPoint2Final);
                // The four sides of the final contour, in the same order as the first sides: base,
                // end, layout beginning, layout end.
                var offsetCurveOs2 = LineUtils.NewLineBound(cornerPoint3Final, cornerPoint4Final);
                var offsetCurveOs3 = LineUtils.NewLineBound(cornerPoint1Final, cornerPoint3Final);
                var offsetCurveOs4 = LineUtils.NewLineBound(cornerPoint2Final, cornerPoint4Final);

                //obwiednia
                var contour = new List<Line>();
                // Indexes 0 to 3 of this list are the z values passed to GetIntersections below.
                contour.Add(offsetCurveOs1);
                contour.Add(offsetCurveOs2);
                contour.Add(offsetCurveOs3);
                contour.Add(offsetCurveOs4);

                //find intersections between slab side lines and support lines on the left, right, top and bottom of the offseted slab skin
                var midPointOfLeft = 0.5 * (offsetCurveOs1.GetEndPoint(0) + offsetCurveOs1.GetEndPoint(1));
                // A segment of length 1e10 runs from the midpoint of the base-side contour edge
                // along the base inside direction. If it meets no other contour edge, the shift
                // has left that direction no longer pointing into the contour, and this is
                // reported as too large an offset.
                var midPointOfLeftTestPoint = midPointOfLeft + moveVector * 10000000000;

                var lineFromLeft = LineUtils.NewLineBound(midPointOfLeft, midPointOfLeftTestPoint);
                if (!GetIntersections(contour, lineFromLeft, 0))
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageToBigOffsetBaseEnd"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        StartOffsetError = false;
                    }

                    return false;
                }

                // The same test is made for the end-side edge along its own inside direction; its
                // flag is EndOffsetError.
                var midPointOfRight = 0.5 * (offsetCurveOs2.GetEndPoint(0) + offsetCurveOs2.GetEndPoint(1));
                var midPointOfRightTestPoint = midPointOfRight + moveVector2 * 10000000000;

                var lineFromRight = LineUtils.NewLineBound(midPointOfRight, midPointOfRightTestPoint);
                if (!GetIntersections(contour, lineFromRight, 1))
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageToBigOffsetBaseEnd"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        EndOffsetError = false;
                    }

                    return false;
                }

                var midPointOftop = 0.5 * (offsetCurveOs3.GetEndPoint(0) + offsetCurveOs3.GetEndPoint(1));
                // The two layout edges use the layout offset message instead of the base/end one,
                // with their own flags.
                var midPointOftopTestPoint = midPointOftop + moveVector3 * 10000000000;

                var lineFromTop = LineUtils.NewLineBound(midPointOftop, midPointOftopTestPoint);

                if (!GetIntersections(contour, lineFromTop, 2))
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageToBigOffsetLayout"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        LayoutBeginningOffsetError = false;
                    }

                    return false;
                }

                var midPointOfBottom = 0.5 * (offsetCurveOs4.GetEndPoint(0) + offsetCurveOs4.GetEndPoint(1));
                var midPointOfBottomTestPoint = midPointOfBottom + moveVector4 * 10000000000;

                var lineFromBottom = LineUtils.NewLineBound(midPointOfBottom, midPointOfBottomTestPoint);

                if (!GetIntersections(contour, lineFromBottom, 3))
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageToBigOffsetLayout"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        LayoutEndOffsetError = false;
                    }

                    return false;
                }

                //check which panel layout is permissible
                var xyz1 = normalVector.CrossProduct(directionOfPanels);
                // xyz1 is the in-plan perpendicular of the panel direction. A segment of length
                // 1000 from the middle of the layout-beginning contour edge along it must cross
                // the unbound shifted end-support line; if it doesn't, the base and end supports
                // are treated as being in the wrong order.
                var middleOfLayoutBeginingLine = offsetCurveOs3.GetLineMiddle();
                var orderTestPoint = middleOfLayoutBeginingLine + xyz1 * 1000;
                var orderTestLine = LineUtils.NewLineBound(middleOfLayoutBeginingLine, orderTestPoint);

                if (IntersectionUtils.GetLinesIntersectionPoint(offsetCurve2Unbound, orderTestLine) == null)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongOrder"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    _properOrder = false;
                    return false;
                }

                // Reached only after the order test passes, so a later failure such as too small a
                // width leaves it true.
                _properOrder = true;

                //project the far corners of the contour on the line through the middle of the layout beginning
                var startMidLine = lineMoved3OfBaseWall.GetLineMiddle();
                // An unbound line through the middle of the shifted layout-beginning support line,
                // along the panel direction. The two layout-end corners are projected onto it to
                // measure how far the panels can run.
                var startMidLineTestPoint = startMidLine + directionOfPanels * 2;
                var parallelMidLine =
                    LineUtils.MakeLineUnbound(LineUtils.NewLineBound(startMidLine, startMidLineTestPoint));

                var projectedCorner2 = ProjectionUtils.GetPointProjected(parallelMidLine, cornerPoint2Final);
                var projectedCorner4 = ProjectionUtils.GetPointProjected(parallelMidLine, cornerPoint4Final);

                // These defaults assume corner 2 projects farther. The swap below picks corner 4
                // when its projection is farther: distances of 6.0 and 6.4 give corner 4 as the
                // last point, a width of 6.4 and corner 2 as the opposite point.
                var oppositePoint = cornerPoint4Final;
                _lastPoint = cornerPoint2Final;
                var directionPoint2 = projectedCorner2;

                if (startMidLine.DistanceTo(projectedCorner2) < startMidLine.DistanceTo(projectedCorner4))
                {
                    directionPoint2 = projectedCorner4;
                    _lastPoint = cornerPoint4Final;
                    oppositePoint = cornerPoint2Final;
                }

                // The width is the run length available to the panels; a width below one panel
                // width is rejected.
                var width = startMidLine.DistanceTo(directionPoint2);

                if (width < insertionInformation.panelWidth)
                {
                    if (!updateAll)
                    {
                        ProgressUtilities.Hide();
                        MessageBox.Show(Localization.GetString("messageWrongWidth"),
                            CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    return false;
                }

                //check if layout lines are parallel
                var layoutBeginingDirection =
                    (lineMoved3OfBaseWall.GetEndPoint(1) - lineMoved3OfBaseWall.GetEndPoint(0)).Normalize();
                // The parallel test uses the cross product of the unit directions of the shifted
                // layout lines. Below 0.0001 the lines count as parallel whether they point the
                // same way or opposite ways.
                var layoutEndDirection =
                    (lineMoved4OfBaseWall.GetEndPoint(1) - lineMoved4OfBaseWall.GetEndPoint(0)).Normalize();

                if (layoutBeginingDirection.CrossProduct(layoutEndDirection).GetLength() < 0.0001)
                {
                    notParallel = false;
                }
                else
                {
                    notParallel = true;
                    // Corners 3 and 4 lie on the shifted end line and corners 1 and 2 on the
                    // shifted base line, so this compares the two contour sides along the bearing
                    // supports.
                    if (cornerPoint4Final.DistanceTo(cornerPoint3Final) >
                        cornerPoint2Final.DistanceTo(cornerPoint1Final))
                    {
                        topShorter = false;
                    }
                }

                //calculate max number of panels including residue
                var value = width / insertionInformation.panelWidth;
                // Only a ratio that rounds up by less than 0.0001 at three decimals is raised to
                // the integer. 5.99995 rounds to 6.000 and gives 6. 5.9996 rises by 0.0004 and
                // goes to Floor, giving 5. 8.3333 rounds down to 8.333, and the int cast gives 8.
                if (Math.Round(value, 3) - value < 0.0001)
                {
                    _maxNumberOfFloorsToInsert = (int) Math.Round(value, 3);
                }
                else
                {
                    _maxNumberOfFloorsToInsert =
                        (int) Math.Floor(width / insertionInformation.panelWidth);
                }

                // A count of -1 or 0 from the caller means the maximum is used.
                if (numberOfFloorPanels == -1 || numberOfFloorPanels == 0)
                {
                    numberOfFloorPanels = _maxNumberOfFloorsToInsert;
                }

                // The non-short-circuit & on two bools acts like &&. An offset change on a loaded
                // layout also replaces the caller's count with the maximum.
                if (offsetChanged & isLoaded)
                {
                    numberOfFloorPanels = _maxNumberOfFloorsToInsert;
                }

                // With 7 panels halfOfFloors is 3. The hole for width 10, 8 panels and panelWidth
                // 1.2 is 10 - 9.6 = 0.4. A caller count above the maximum is used as given and
                // makes the hole negative.
                var halfOfFloors = (int) Math.Floor(numberOfFloorPanels / 2.0);
                _hole = width - numberOfFloorPanels * insertionInformation.panelWidth;
                _numberOfFloorsToInsert = numberOfFloorPanels;

                _length = width;

                //add panel numbers to the list
                var pointsCollector = new PointsCollector();
                // PointsCollector receives the panel types, the position, both counts, the width,
                // the residue and the start, end and direction of the middle line, and returns the
                // panel points stored here.
                _pointListOfPanels = pointsCollector.GetMiddleLayoutLinePoints(insertionInformation.precastFloorType,
                    insertionInformation.castInPlaceFloorType, position, numberOfFloorPanels,
                    halfOfFloors, width,
                    insertionInformation.panelWidth,
                    _hole, startMidLine, directionPoint2, directionOfPanels);

                // Bundles the final contour edges, the unbound shifted end and base lines, the
                // corners, the panel points, the level height and the unflattened support lines
                // for floor insertion, tagged with the literal walls.
                _floorInformation = new FloorInsertionInformation(notParallel, topShorter, oppositePoint, _lastPoint,
                    normalVector, offsetCurve2Unbound, offsetCurve1Unbound,
                    offsetCurveOs4, offsetCurveOs2, offsetCurveOs1, offsetCurveOs3, levelElevation, width,
                    _pointListOfPanels, startMidLine, directionPoint2, directionOfPanels, applicationServices,
                    "walls", unboundLine, unboundLine2, unboundLine3, unboundLine4, position);
                return true;
            }

            // Reached only when a support is missing.
            return false;
        }

        /// <summary>
        /// Get move vector for line
        /// </summary>
        public static XYZ GetMoveVector(Line supportLine, List<Line> supportLines, int z,
            Autodesk.Revit.Creation.Application appCreation, bool reverseVector, ref XYZ directionPoint)
        {
            // Finds which side of supportLine faces inward. A segment of length 1e8 is drawn from
            // its midpoint along the perpendicular, and the lines of supportLines other than index
            // z are counted where they cross it. An odd count means the midpoint lies inside the
            // figure, as in an even-odd test, so the result is the unit vector toward the first
            // crossing, which also goes to directionPoint.
            XYZ moveVector = null;
            var directionVector = ((supportLine.GetEndPoint(1) - supportLine.GetEndPoint(0))).Normalize();
            var midPoint = 0.5 * (supportLine.GetEndPoint(0) + supportLine.GetEndPoint(1));

            // the sense of the offset is understood by the location of the lines
            var product = directionVector.CrossProduct(XYZ.BasisZ);
            // product, the direction crossed with BasisZ, points to the right of the line in plan;
            // a line along +X gives -Y. reverseVector flips it for the retry.
            if (reverseVector)
            {
                product = -product;
            }

            //find intersection of line with other lines - for offset direction
            var startTestPoint = midPoint + product * 100000000;
            var testLine = LineUtils.NewLineBound(midPoint, startTestPoint);

            var testLineDirectionVector = ((testLine.GetEndPoint(1) - testLine.GetEndPoint(0))).Normalize();

            var intersectPoints = new List<XYZ>();

            // Example for a rectangle: the inward segment from side 1 crosses side 2 once, and
            // sides 3 and 4 are parallel to it and off it, giving one point. The outward segment
            // crosses nothing and triggers the retry.
            for (var i = 0; i < supportLines.Count; i++)
            {
                if (i != z)
                {
                    var supportLinetestLineDirectionVector =
                        ((supportLines[i].GetEndPoint(1) - supportLines[i].GetEndPoint(0))).Normalize();
                    // A line parallel to the segment is counted only when it lies along it, that
                    // is, when its midpoint projects onto the segment within 0.0001.
                    if (testLineDirectionVector.CrossProduct(supportLinetestLineDirectionVector).GetLength() < 0.0001)
                    {
                        var midPointOfSupport = 0.5 * (supportLines[i].GetEndPoint(1) + supportLines[i].GetEndPoint(0));
                        var projected = ProjectionUtils.GetPointProjected(testLine, midPointOfSupport);
                        if (midPointOfSupport.DistanceTo(projected) < 0.0001)
                        {
                            intersectPoints.Add(midPointOfSupport);
                        }
                    }
                    else
                    {
                        var intersectionPoint = IntersectionUtils.GetLinesIntersectionPoint(testLine,
                            supportLines[i]);
                        if (intersectionPoint != null)
                        {
                            intersectPoints.Add(intersectionPoint);
                        }
                    }
                }
            }

            //intersection with one line
            if (intersectPoints.Count > 0 && intersectPoints.Count % 2 != 0)
            {
                // The first point in list order is used, not necessarily the nearest.
                directionPoint = intersectPoints[0];
                moveVector = (intersectPoints[0] - midPoint).Normalize();
            }

            //if no intersection or even number of intersections then switch direction of product
            if (!reverseVector && (moveVector == null && intersectPoints.Count == 0 ||
                intersectPoints.Count > 0 && intersectPoints.Count % 2 == 0))
            {
                // Only the first call retries: with zero or an even number of crossings it repeats
                // with the perpendicular reversed. The reversed call never recurses, so when both
                // directions fail the result is null and directionPoint keeps its earlier value.
                intersectPoints.Clear();
                moveVector = GetMoveVector(supportLine, supportLines, z, appCreation, true,
                    ref directionPoint);
            }

            return moveVector;
        }

        /// <summary>
        /// Check if the line crosses any of the other contour lines.
        /// </summary>
        public static bool GetIntersections(List<Line> movedSupportLines, Line line, int z)
        {
            // Returns true when line meets at least one line of movedSupportLines other than index
            // z, and false when there are no such crossings, including for an empty list.
            var intersectPoints = new List<XYZ>();
            for (var i = 0; i < movedSupportLines.Count; i++)
            {
                if (i != z)
                {
                    var intersectionPoint = IntersectionUtils.GetLinesIntersectionPoint(line,
                        movedSupportLines[i]);
                    if (intersectionPoint != null)
                    {
                        intersectPoints.Add(intersectionPoint);
                    }
                }
            }

            if (intersectPoints != null && intersectPoints.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get support line moved by the support half width and the imposition width.
        /// </summary>
        public static void GetMovedLineForSupportElement(XYZ moveVector, Element support, double inpositionWidth,
            Autodesk.Revit.Creation.Application appCreation, Line line, ref Application applicationServices,
            ref Line lineMoved)
        {
            // Shifts line across itself along moveVector, which is taken as a unit vector: first
            // toward it by half the support's thickness, then against it by the imposition width.
            // A wall 0.3 thick with an imposition of 0.1 ends up 0.15 - 0.1 = 0.05 along
            // moveVector.
            if (support is Wall)
            {
                var width = Parameters.GetWallWidthByParam(support);
                var offsetVector = moveVector * (width / 2);
                lineMoved = LineUtils.MoveLine(line, offsetVector);
                var offsetInPosition = -moveVector * inpositionWidth;
                lineMoved = LineUtils.MoveLine(lineMoved, offsetInPosition);

                return;
            }

            // For categories -2000530 and -2000220 the result is the original line moved back by
            // the imposition only; the zero-length first move is replaced.
            if (support.Category.Id.IntOrLong() == -2000530L)
            {
                var offsetVector = moveVector * 0;
                lineMoved = LineUtils.MoveLine(line, offsetVector);
                var offsetInPosition = -moveVector * inpositionWidth;
                lineMoved = LineUtils.MoveLine(line, offsetInPosition);

                return;
            }

            if (support.Category.Id.IntOrLong() == -2000220L)
            {
                var offsetVector = moveVector * 0;
                lineMoved = LineUtils.MoveLine(line, offsetVector);
                var offsetInPosition = -moveVector * inpositionWidth;
                lineMoved = LineUtils.MoveLine(line, offsetInPosition);

                return;
            }

            // Category -2001320 takes its width from Parameters.GetWidthParamForBeam. Any other
            // non-wall category leaves lineMoved as it was passed in.
            if (support.Category.Id.IntOrLong() == -2001320L)
            {
                var width = Parameters.GetWidthParamForBeam(support);
                var offsetVector = moveVector * (width / 2);
                lineMoved = LineUtils.MoveLine(line, offsetVector);
                var offsetInPosition = -moveVector * inpositionWidth;
                lineMoved = LineUtils.MoveLine(lineMoved, offsetInPosition);
            }
        }

        /// <summary>
        /// Get support line moved by the support half width and the imposition width.
        /// </summary>
        public static void GetMovedLineForSupportElement(Element support, double inpositionWidth,
            Autodesk.Revit.Creation.Application appCreation,
            Line line, XYZ startPoint, XYZ middlePoint, ref Application applicationServices, Line unboundLine,
            XYZ normalVector, ref XYZ directionPoint, ref Line lineMoved)
        {
            // Takes the support's direction from startPoint to middlePoint and turns it with
            // normalVector into a perpendicular. An unbound line through middlePoint along that
            // perpendicular is intersected with unboundLine, and the crossing becomes
            // directionPoint, the inward reference. With no crossing, directionPoint becomes null
            // and lineMoved is left unchanged.
            var directionVector = ((middlePoint - startPoint)).Normalize();
            var product = normalVector.CrossProduct(directionVector);
            var testPoint = middlePoint + product * 2;
            var testLine = LineUtils.MakeLineUnbound(LineUtils.NewLineBound(middlePoint, testPoint));
            directionPoint = IntersectionUtils.GetLinesIntersectionPoint(unboundLine, testLine);

            if (directionPoint != null)
            {
                if (support is Wall)
                {
                    var width = Parameters.GetWallWidthByParam(support);
                    // Same shift as the other overload: half the wall width toward directionPoint,
                    // then the imposition back away from it.
                    var offsetVector = ((directionPoint - middlePoint).Normalize()) * (width / 2);
                    lineMoved = LineUtils.MoveLine(line, offsetVector);
                    var offsetInPosition = ((middlePoint - directionPoint).Normalize()) * inpositionWidth;
                    lineMoved = LineUtils.MoveLine(lineMoved, offsetInPosition);

                    return;
                }

                // Categories -2000530 and -2000220 are moved only by the imposition, away from
                // directionPoint, starting from the original line.
                if (support.Category.Id.IntOrLong() == -2000530L)
                {
                    var offsetVector = ((directionPoint - middlePoint).Normalize()) * 0;
                    lineMoved = LineUtils.MoveLine(line, offsetVector);
                    var offsetInPosition = ((middlePoint - directionPoint).Normalize()) * inpositionWidth;
                    lineMoved = LineUtils.MoveLine(line, offsetInPosition);

                    return;
                }

                if (support.Category.Id.IntOrLong() == -2000220L)
                {
                    var offsetVector = ((directionPoint - middlePoint).Normalize()) * 0;
                    lineMoved = LineUtils.MoveLine(line, offsetVector);
                    var offsetInPosition = ((middlePoint - directionPoint).Normalize()) * inpositionWidth;
                    lineMoved = LineUtils.MoveLine(line, offsetInPosition);

                    return;
                }

                if (support.Category.Id.IntOrLong() == -2001320L)
                {
                    // Category -2001320 uses its width from Parameters.GetWidthParamForBeam; any
                    // other category leaves lineMoved unchanged.
                    var width = Parameters.GetWidthParamForBeam(support);
                    var offsetVector = ((directionPoint - middlePoint).Normalize()) * (width / 2);
                    lineMoved = LineUtils.MoveLine(line, offsetVector);
                    var offsetInPosition = ((middlePoint - directionPoint).Normalize()) * inpositionWidth;
                    lineMoved = LineUtils.MoveLine(lineMoved, offsetInPosition);
                }
            }
        }

        /// <summary>
        /// Get wall locationLine with elevation - lower edge of wall.
        /// </summary>
        public static void GetWallLinesForContour(Element support, Autodesk.Revit.Creation.Application appCreation,
            double levelElevation,
            ref Line line, ref XYZ startPoint, ref XYZ endPoint, ref XYZ middlePoint, ref Line locationLine)
        {
            // Writes five outputs for a support. locationLine is the support's own line at its
            // modeled height; line is the same span rebuilt at levelElevation; the three points
            // come from the flattened line. Ends (0,0,5) and (4,0,5) at level 3.25 give a line
            // from (0,0,3.25) to (4,0,3.25) with middle (2,0,3.25). An unmatched category leaves
            // all outputs untouched.
            if (support is Wall)
            {
                var locationCurve = support.Location as LocationCurve;
                // If the location curve is not a Line, these as-casts give null and the following
                // GetEndPoint throws a NullReferenceException, which CalculateDistributionForWall
                // catches.
                locationLine = locationCurve.Curve as Line;
                line = locationCurve.Curve as Line;
                var start = new XYZ(line.GetEndPoint(0).X, line.GetEndPoint(0).Y,
                    levelElevation);
                var end = new XYZ(line.GetEndPoint(1).X, line.GetEndPoint(1).Y, levelElevation);
                line = LineUtils.NewLineBound(start, end);
                startPoint = line.GetEndPoint(0);
                endPoint = line.GetEndPoint(1);
                middlePoint = line.GetLineMiddle();
            }
            else if (support.Category.Id.IntOrLong() == -2000530L) //reference plane
            {
                var referencePlane = support as ReferencePlane;
                // The line is built from FreeEnd to BubbleEnd, so its direction follows that
                // order.
                locationLine = LineUtils.NewLineBound(referencePlane.FreeEnd, referencePlane.BubbleEnd) as Line;
                line = LineUtils.NewLineBound(referencePlane.FreeEnd, referencePlane.BubbleEnd);
                var start = new XYZ(line.GetEndPoint(0).X, line.GetEndPoint(0).Y,
                    levelElevation);
                var end = new XYZ(line.GetEndPoint(1).X, line.GetEndPoint(1).Y, levelElevation);
                line = LineUtils.NewLineBound(start, end);
                startPoint = line.GetEndPoint(0);
                endPoint = line.GetEndPoint(1);
                middlePoint = line.GetLineMiddle();
            }
            else if (support.Category.Id.IntOrLong() == -2000220L) //grid
            {
                var grid = support as Grid;
                // A grid uses its own Curve instead of a location curve, with the same flattening.
                var curve = grid.Curve;
                locationLine = curve as Line;
                line = curve as Line;
                var start = new XYZ(line.GetEndPoint(0).X, line.GetEndPoint(0).Y,
                    levelElevation);
                var end = new XYZ(line.GetEndPoint(1).X, line.GetEndPoint(1).Y, levelElevation);
                line = LineUtils.NewLineBound(start, end);
                startPoint = line.GetEndPoint(0);
                endPoint = line.GetEndPoint(1);
                middlePoint = line.GetLineMiddle();
            }
            else if (support.Category.Id.IntOrLong() == -2001320L) //beam
            {
                // Handled the same way as a wall: the location curve, then flattened to the level.
                var locationCurve = support.Location as LocationCurve;
                locationLine = locationCurve.Curve as Line;
                line = locationCurve.Curve as Line;
                var start = new XYZ(line.GetEndPoint(0).X, line.GetEndPoint(0).Y,
                    levelElevation);
                var end = new XYZ(line.GetEndPoint(1).X, line.GetEndPoint(1).Y, levelElevation);
                line = LineUtils.NewLineBound(start, end);
                startPoint = line.GetEndPoint(0);
                endPoint = line.GetEndPoint(1);
                middlePoint = line.GetLineMiddle();
            }
        }

        /// <summary>
        /// Get locationLine for support.
        /// </summary>
        public static void GetLocationLineForSupport(Element support, ref Line locationLine)
        {
            // Returns only the support's unflattened line, with no change of elevation. A null
            // support or an unmatched category leaves locationLine as it was passed in. Any
            // exception, for example from a support without a category or a location curve, sets
            // it to null.
            try
            {
                if (support != null)
                {
                    if (support is Wall)
                    {
                        var locationCurve = support.Location as LocationCurve;
                        locationLine = locationCurve.Curve as Line;
                    }
                    else if (support.Category.Id.IntOrLong() == -2000530L) //reference plane
                    {
                        var referencePlane = support as ReferencePlane;
                        locationLine = LineUtils.NewLineBound(referencePlane.FreeEnd, referencePlane.BubbleEnd) as Line;
                    }
                    else if (support.Category.Id.IntOrLong() == -2000220L) //grid
                    {
                        var grid = support as Grid;
                        var curve = grid.Curve;
                        locationLine = curve as Line;
                    }
                    else if (support.Category.Id.IntOrLong() == -2001320L) //beam
                    {
                        var locationCurve = support.Location as LocationCurve;
                        locationLine = locationCurve.Curve as Line;
                    }
                }
            }
            catch
            {
                locationLine = null;
            }
        }

        /// <summary>
        /// Get wall locationLine for support with elevation - lower edge of wall.
        /// </summary>
        public static void GetLocationLineForSupport(Element support, Autodesk.Revit.Creation.Application appCreation,
            ref Line locationLine,
            double levelElevation)
        {
            // The same lookup as the overload above but without the try/catch, followed by
            // rebuilding the line at levelElevation. If locationLine ends up null here, the
            // rebuild throws.
            if (support != null)
            {
                if (support is Wall)
                {
                    var locationCurve = support.Location as LocationCurve;
                    locationLine = locationCurve.Curve as Line;
                }
                else if (support.Category.Id.IntOrLong() == -2000530L) //reference plane
                {
                    var referencePlane = support as ReferencePlane;
                    locationLine = LineUtils.NewLineBound(referencePlane.FreeEnd, referencePlane.BubbleEnd) as Line;
                }
                else if (support.Category.Id.IntOrLong() == -2000220L) //grid
                {
                    var grid = support as Grid;
                    var curve = grid.Curve;
                    locationLine = curve as Line;
                }
                else if (support.Category.Id.IntOrLong() == -2001320L) //beam
                {
                    var locationCurve = support.Location as LocationCurve;
                    locationLine = locationCurve.Curve as Line;
                }

                // Only X and Y of the ends are kept; Z is replaced by levelElevation, so the line
                // lies in the level plane.
                var start = new XYZ(locationLine.GetEndPoint(0).X, locationLine.GetEndPoint(0).Y,
                    levelElevation);
                var end = new XYZ(locationLine.GetEndPoint(1).X, locationLine.GetEndPoint(1).Y, levelElevation);
                locationLine = LineUtils.NewLineBound(start, end);
            }
        }
    }
}
