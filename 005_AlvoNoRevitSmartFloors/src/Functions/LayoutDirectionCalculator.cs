/*
 * Builds a smart floor's layout field from four support elements and returns it as a
 * FloorInformation, or null when any step fails. The single static method first resolves the four
 * support ids and finds each support's contour line at the floor's elevation. It intersects those
 * lines into four corners and checks that the corners are distinct and the contour is not crossed.
 * It then offsets each support line, intersects the moved lines again, and stores the four
 * resulting edges, two edge angles and two move results. Almost every failure hides the progress
 * display and shows a localized stop message before returning null; the static MissingSupports
 * flag is raised only by the support checks and the first corner check.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Ac.Mui;
using System.Runtime.CompilerServices;
using System;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Geometry;
using AlvoNo.Utilities.Extensions;
using AlvoNo.ElementUtils;

namespace AlvoNo.Revit.SmartFloors.Functions
{


    public class LayoutDirectionCalculator
    {
        public LayoutDirectionCalculator() { }
        /// <summary>
        /// Shared by all calls. It is set to true when support ids or elements cannot be resolved,
        /// or when a corner intersection is null. No path in this method sets it back to false, so
        /// it keeps the last raised value.
        /// </summary>
        public static bool MissingSupports = false;
        /// <summary>
        /// Returns null on any failed check instead of throwing. When calculationForNewSupport is
        /// true, the current supports on _smartFloor replace the stored original ones even if the
        /// floor is not cut.
        /// </summary>
        public static FloorInformation CalculateLayoutDirection(SmartFloor _smartFloor, Floor smartFloorObject, UIApplication uiApp, bool calculationForNewSupport = false)
        {
            FloorInformation floorInfo = new FloorInformation();

            Document doc = uiApp.ActiveUIDocument.Document;
            UIDocument uidoc = new UIDocument(doc);
            var application = doc.Application.Create;
            var app = uidoc.Application.Application;
            // The height-above-level offset, in Revit internal units, is added to the level's
            // project elevation so the support contours are taken at the floor's own height; for
            // example, a level at 10.0 with an offset of 0.5 gives 10.5.
            double _levOffsetParam = smartFloorObject.GetParameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).AsDouble();
            var _levelElev = smartFloorObject.Level().ProjectElevation + _levOffsetParam;
            var floorHostId = smartFloorObject.Level();
            XYZ _levelNormal = XYZ.BasisZ;
            //Check if something is wrong with supports
            ElementId bSupportId = _smartFloor.originalSupports.originalBaseSupportId.Create();
            ElementId eSupportId = _smartFloor.originalSupports.originalEndSupportId.Create();
            ElementId loBeginingId = _smartFloor.originalSupports.originalLayoutBeginingId.Create();
            ElementId loEndId = _smartFloor.originalSupports.originalLayoutEndId.Create();
            // The original support ids are the default. For a cut floor or a new-support
            // calculation, each of the four ids is replaced separately, and only if that current
            // support object exists, so original and current ids can be mixed.
            if (_smartFloor.floorGeneralInformation.cut || calculationForNewSupport)
            {
                if (_smartFloor.baseSupport != null)
                {
                    bSupportId = _smartFloor.baseSupport.baseSupportId.Create();
                }
                if (_smartFloor.endSupport != null)
                {
                    eSupportId = _smartFloor.endSupport.endSupportId.Create();
                }
                if (_smartFloor.layoutBeginingSupport != null)
                {
                    loBeginingId = _smartFloor.layoutBeginingSupport.layoutBeginingId.Create();
                }
                if (_smartFloor.layoutEndSupport != null)
                {
                    loEndId = _smartFloor.layoutEndSupport.layoutEndId.Create();
                }
            }


            // Any id that Create() leaves null stops the calculation before any document lookup is
            // made.
            if (bSupportId == null || eSupportId == null || loBeginingId == null || loEndId == null)
            {
                ProgressUtilities.Hide();
                MessageBox.Show(Localization.GetString("messageSupportsNotFound"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                MissingSupports = true;
                return null;
            }

            // Second guard: ids that no longer resolve to an element in the document take the same
            // exit as missing ids.
            Element bSupport = CollectorUtils.GetElement(doc, bSupportId);
            Element eSupport = CollectorUtils.GetElement(doc, eSupportId);
            Element loBeginingSupport = CollectorUtils.GetElement(doc, loBeginingId);
            Element loEndSupport = CollectorUtils.GetElement(doc, loEndId);
            if (bSupport == null || eSupport == null || loBeginingSupport == null || loEndSupport == null)
            {
                ProgressUtilities.Hide();
                MessageBox.Show(Localization.GetString("messageSupportsNotFound"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                MissingSupports = true;
                return null;
            }

            //Get Contour Info
            Line baseSupportFirstLine = null;
            XYZ baseSupportFirstLinePoint1 = null;
            XYZ baseSupportFirstLinePoint2 = null;
            XYZ baseSupportLastLinePoint2 = null;
            Line baseSupportLastLine = null;
            // Every support goes through the same contour routine at the floor elevation. Only the
            // first line of each is used below, both for the corners and later as the line that
            // gets offset.
            LayoutDistributionCalculations.GetWallLinesForContour(bSupport, application, _levelElev, ref baseSupportFirstLine, ref baseSupportFirstLinePoint1, ref baseSupportFirstLinePoint2, ref baseSupportLastLinePoint2, ref baseSupportLastLine);

            Line endSupportFirstLine = null;
            XYZ endSupportFirstLinePoint1 = null;
            XYZ endSupportFirstLinePoint2 = null;
            XYZ endSupportLastLinePoint2 = null;
            Line endSupportLastLine = null;
            LayoutDistributionCalculations.GetWallLinesForContour(eSupport, application, _levelElev, ref endSupportFirstLine, ref endSupportFirstLinePoint1, ref endSupportFirstLinePoint2,
                ref endSupportLastLinePoint2, ref endSupportLastLine);

            Line loBeginingSupportFirstLine = null;
            XYZ loBeginingSupportFirstLinePoint1 = null;
            XYZ loBeginingSupportFirstLinePoint2 = null;
            XYZ loBeginingSupportLastLinePoint2 = null;
            Line loBeginingSupportLastLine = null;
            LayoutDistributionCalculations.GetWallLinesForContour(loBeginingSupport, application, _levelElev, ref loBeginingSupportFirstLine, ref loBeginingSupportFirstLinePoint1, ref loBeginingSupportFirstLinePoint2,
                ref loBeginingSupportLastLinePoint2, ref loBeginingSupportLastLine);


            Line loEndSupportFirstLine = null;
            XYZ loEndSupportFirstLinePoint1 = null;
            XYZ loEndSupportFirstLinePoint2 = null;
            XYZ loEndSupportLastLinePoint2 = null;
            Line loEndSupportLastLine = null;
            LayoutDistributionCalculations.GetWallLinesForContour(loEndSupport, application, _levelElev, ref loEndSupportFirstLine,
                ref loEndSupportFirstLinePoint1, ref loEndSupportFirstLinePoint2,
                ref loEndSupportLastLinePoint2, ref loEndSupportLastLine);



            // The corner intersections and the not-Disjoint checks below work on these unbound
            // copies, while the crossing checks further down compare against the original bounded
            // first lines.
            Autodesk.Revit.DB.Line bSupportFirstLineUnbound = baseSupportFirstLine.MakeLineUnbound();
            Autodesk.Revit.DB.Line endSupportFirstLineUnbound = endSupportFirstLine.MakeLineUnbound();
            Autodesk.Revit.DB.Line loBeginingSupportFirstLineUnbound = loBeginingSupportFirstLine.MakeLineUnbound();
            Autodesk.Revit.DB.Line loEndSupportFirstLineUnbound = loEndSupportFirstLine.MakeLineUnbound();


            // The four corners are inter1 (base/layout-begin), inter2 (base/layout-end), inter3
            // (end/layout-begin) and inter4 (end/layout-end). A null corner stops the calculation
            // with the wrong-contour message.
            Autodesk.Revit.DB.XYZ inter1 = bSupportFirstLineUnbound.GetLinesIntersectionPoint(loBeginingSupportFirstLineUnbound);
            Autodesk.Revit.DB.XYZ inter2 = bSupportFirstLineUnbound.GetLinesIntersectionPoint(loEndSupportFirstLineUnbound);
            Autodesk.Revit.DB.XYZ inter3 = endSupportFirstLineUnbound.GetLinesIntersectionPoint(loBeginingSupportFirstLineUnbound);
            Autodesk.Revit.DB.XYZ inter4 = endSupportFirstLineUnbound.GetLinesIntersectionPoint(loEndSupportFirstLineUnbound);

            if (inter1 == null || inter2 == null || inter3 == null || inter4 == null)
            {
                ProgressUtilities.Hide();
                MessageBox.Show(Localization.GetString("messageWrongContour"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                MissingSupports = true;
                return null;
            }


            //Check if lines are cleary defined:
            Autodesk.Revit.DB.IntersectionResultArray intResultArray = null;
            // Revit reports Disjoint when two curves share no point. Each of the four support
            // pairs that meet at a corner must not be Disjoint, or the equal-lines message is
            // shown; these exits leave MissingSupports unchanged.
            Autodesk.Revit.DB.SetComparisonResult setComparison = bSupportFirstLineUnbound.Intersect(loBeginingSupportFirstLineUnbound, out intResultArray);
            if (setComparison == Autodesk.Revit.DB.SetComparisonResult.Disjoint)
            {
                ProgressUtilities.Hide();
                MessageBox.Show(Localization.GetString("messageWrongContourEqualLines"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }
            intResultArray = null;
            setComparison = bSupportFirstLineUnbound.Intersect(loEndSupportFirstLineUnbound, out intResultArray);
            if (setComparison == Autodesk.Revit.DB.SetComparisonResult.Disjoint)
            {
                ProgressUtilities.Hide();
                MessageBox.Show(Localization.GetString("messageWrongContourEqualLines"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }
            intResultArray = null;
            setComparison = endSupportFirstLineUnbound.Intersect(loBeginingSupportFirstLineUnbound, out intResultArray);
            if (setComparison == Autodesk.Revit.DB.SetComparisonResult.Disjoint)
            {
                ProgressUtilities.Hide();
                MessageBox.Show(Localization.GetString("messageWrongContourEqualLines"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }
            intResultArray = null;
            setComparison = endSupportFirstLineUnbound.Intersect(loEndSupportFirstLineUnbound, out intResultArray);
            if (setComparison == Autodesk.Revit.DB.SetComparisonResult.Disjoint)
            {
                ProgressUtilities.Hide();
                MessageBox.Show(Localization.GetString("messageWrongContourEqualLines"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }


            //Check points distances every step
            if (inter1.DistanceTo(inter2) < 0.0001 ||
                inter3.DistanceTo(inter4) < 0.0001 ||
                inter2.DistanceTo(inter4) < 0.0001 ||
                inter1.DistanceTo(inter3) < 0.0001)
            {
                // Reached when two neighbouring corners lie within 0.0001 internal units of each
                // other, which would give a degenerate edge for the lines built next.
                ProgressUtilities.Hide();
                MessageBox.Show(Localization.GetString("messageLinesToShort"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }

            // The edges join the corners in a loop: second lies on the base line (inter1 to
            // inter2), third on the end line (inter3 to inter4), fourth on the layout-begin line
            // (inter1 to inter3) and first on the layout-end line (inter2 to inter4).
            Autodesk.Revit.DB.Line fourthBoundLine = inter1.NewLineBound(inter3);
            Autodesk.Revit.DB.Line secondBoundLine = inter1.NewLineBound(inter2);
            Autodesk.Revit.DB.Line thirdBoundLine = inter3.NewLineBound(inter4);
            Autodesk.Revit.DB.Line firstBoundLine = inter2.NewLineBound(inter4);

            //Check if lines are crossed
            Autodesk.Revit.DB.Line fourthBoundLineUnbound = fourthBoundLine.MakeLineUnbound();
            Autodesk.Revit.DB.Line secondBoundLineUnbound = secondBoundLine.MakeLineUnbound();
            Autodesk.Revit.DB.Line thirdBoundLineUnbound = thirdBoundLine.MakeLineUnbound();
            Autodesk.Revit.DB.Line firstBoundLineUnbound = firstBoundLine.MakeLineUnbound();

            intResultArray = null;
            setComparison = secondBoundLineUnbound.Intersect(baseSupportFirstLine, out intResultArray);
            // Each extended edge is compared with the bounded first line of the support it lies
            // along. Any result other than Disjoint or Overlap counts as a wrong contour. The
            // single & evaluates both comparisons but gives the same result as &&.
            if (setComparison != Autodesk.Revit.DB.SetComparisonResult.Disjoint & setComparison != Autodesk.Revit.DB.SetComparisonResult.Overlap)
            {
                ProgressUtilities.Hide();
                MessageBox.Show(Localization.GetString("messageWrongContour"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }
            intResultArray = null;
            setComparison = thirdBoundLineUnbound.Intersect(endSupportFirstLine, out intResultArray);
            if (setComparison != Autodesk.Revit.DB.SetComparisonResult.Disjoint & setComparison != Autodesk.Revit.DB.SetComparisonResult.Overlap)
            {
                ProgressUtilities.Hide();
                MessageBox.Show(Localization.GetString("messageWrongContour"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }
            intResultArray = null;
            setComparison = fourthBoundLineUnbound.Intersect(loBeginingSupportFirstLine, out intResultArray);
            if (setComparison != Autodesk.Revit.DB.SetComparisonResult.Disjoint & setComparison != Autodesk.Revit.DB.SetComparisonResult.Overlap)
            {
                ProgressUtilities.Hide();
                MessageBox.Show(Localization.GetString("messageWrongContour"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }
            intResultArray = null;
            setComparison = firstBoundLineUnbound.Intersect(loEndSupportFirstLine, out intResultArray);
            if (setComparison != Autodesk.Revit.DB.SetComparisonResult.Disjoint & setComparison != Autodesk.Revit.DB.SetComparisonResult.Overlap)
            {
                ProgressUtilities.Hide();
                MessageBox.Show(Localization.GetString("messageWrongContour"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }


            // Determine Move Vectors for Supports
            List<Line> boundLines = new List<Line>();
            boundLines.Add(secondBoundLine);
            boundLines.Add(thirdBoundLine);
            boundLines.Add(fourthBoundLine);
            boundLines.Add(firstBoundLine);

            Autodesk.Revit.DB.XYZ baseVector = null;
            Autodesk.Revit.DB.XYZ endVector = null;
            Autodesk.Revit.DB.XYZ loBeginingVector = null;
            Autodesk.Revit.DB.XYZ loEndVector = null;

            // The ref vector arguments are filled by the callee, but only the returned move values
            // are used after this point.
            var baseMove = LayoutDistributionCalculations.GetMoveVector(secondBoundLine, boundLines, 0, application, reverseVector: false, ref baseVector);
            var endMove = LayoutDistributionCalculations.GetMoveVector(thirdBoundLine, boundLines, 1, application, reverseVector: false, ref endVector);
            var loBeginingMove = LayoutDistributionCalculations.GetMoveVector(fourthBoundLine, boundLines, 2, application, reverseVector: false, ref loBeginingVector);
            var loEndMove = LayoutDistributionCalculations.GetMoveVector(firstBoundLine, boundLines, 3, application, reverseVector: false, ref loEndVector);

            // The non-short-circuit | evaluates all four results. This exit returns null without
            // hiding progress or showing a message.
            if (baseMove == null | endMove == null | loBeginingMove == null | loEndMove == null)
            {
                return null;
            }


            //Determine support field boundaries
            Autodesk.Revit.DB.Line baseSupportMoved = null;
            // Offsets are read from the current support objects whatever the cut flag is. They
            // default to 0.0 when the floor has no such object, so an original-only support is
            // passed a zero offset.
            double baseOffset = 0.0;
            if (_smartFloor.baseSupport != null)
            {
                baseOffset = _smartFloor.baseSupport.baseSupportOffset;
            }
            else
            {
                baseOffset = 0.0;
            }
            // The moved line is written into baseSupportMoved. A null result is caught by the
            // combined check that follows all four calls.
            LayoutDistributionCalculations.GetMovedLineForSupportElement(baseMove, bSupport, baseOffset, application, baseSupportFirstLine, ref app, ref baseSupportMoved);


            Autodesk.Revit.DB.Line endSupportMoved = null;
            double endOffset = 0.0;
            if (_smartFloor.endSupport != null)
            {
                endOffset = _smartFloor.endSupport.endSupportOffset;
            }
            else
            {
                endOffset = 0.0;
            }
            LayoutDistributionCalculations.GetMovedLineForSupportElement(endMove, eSupport, endOffset, application, endSupportFirstLine, ref app, ref endSupportMoved);

            Autodesk.Revit.DB.Line loBeginingMoved = null;
            double loBeginingOffset = 0.0;
            if (_smartFloor.layoutBeginingSupport != null)
            {
                loBeginingOffset = _smartFloor.layoutBeginingSupport.layoutBeginingOffset;
            }
            else
            {
                loBeginingOffset = 0.0;
            }
            LayoutDistributionCalculations.GetMovedLineForSupportElement(loBeginingMove, loBeginingSupport, loBeginingOffset, application, loBeginingSupportFirstLine, ref app, ref loBeginingMoved);

            Autodesk.Revit.DB.Line loEndMoved = null;
            double loEndOffset = 0.0;
            if (_smartFloor.layoutEndSupport != null)
            {
                loEndOffset = _smartFloor.layoutEndSupport.layoutEndOffset;
            }
            else
            {
                loEndOffset = 0.0;
            }
            LayoutDistributionCalculations.GetMovedLineForSupportElement(loEndMove, loEndSupport, loEndOffset, application, loEndSupportFirstLine, ref app, ref loEndMoved);


            // If any support line could not be moved, the calculation stops with the generic error
            // message.
            if (baseSupportMoved == null | endSupportMoved == null | loEndMoved == null | loBeginingMoved == null)
            {
                ProgressUtilities.Hide();
                MessageBox.Show(Localization.GetString("messageError"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }

            // The field corners from the moved lines follow the same pairing as inter1 to inter4:
            // base/layout-begin, base/layout-end, end/layout-begin and end/layout-end.
            Autodesk.Revit.DB.Line baseLineUnbound = baseSupportMoved.MakeLineUnbound();
            Autodesk.Revit.DB.Line endLineUnbound = endSupportMoved.MakeLineUnbound();
            Autodesk.Revit.DB.Line loBeginingLineUnbound = loBeginingMoved.MakeLineUnbound();
            Autodesk.Revit.DB.Line loEndLineUnbound = loEndMoved.MakeLineUnbound();


            Autodesk.Revit.DB.XYZ baseBeginingPoint = baseLineUnbound.GetLinesIntersectionPoint(loBeginingLineUnbound);
            Autodesk.Revit.DB.XYZ baseEndPoint = baseLineUnbound.GetLinesIntersectionPoint(loEndLineUnbound);
            Autodesk.Revit.DB.XYZ endBeginingPoint = endLineUnbound.GetLinesIntersectionPoint(loBeginingLineUnbound);
            Autodesk.Revit.DB.XYZ endEndPoint = endLineUnbound.GetLinesIntersectionPoint(loEndLineUnbound);


            // Applies the same 0.0001 test as for the unmoved corners, this time to the field
            // after the offsets are applied.
            if (baseBeginingPoint.DistanceTo(endBeginingPoint) < 0.0001 ||
                baseEndPoint.DistanceTo(endEndPoint) < 0.0001 ||
                endBeginingPoint.DistanceTo(endEndPoint) < 0.0001 ||
                baseBeginingPoint.DistanceTo(baseEndPoint) < 0.0001)
            {
                ProgressUtilities.Hide();
                MessageBox.Show(Localization.GetString("messageLinesToShort"), CurrentPackage.Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }

            // Determine field locations
            Autodesk.Revit.DB.Line baseBoundLine = baseBeginingPoint.NewLineBound(endBeginingPoint);
            // The field edges: baseBoundLine lies on the moved layout-begin line, endBoundLine on
            // the moved layout-end line, loBeginingBoundLine on the moved end line and
            // loEndBoundLine on the moved base line.
            Autodesk.Revit.DB.Line endBoundLine = baseEndPoint.NewLineBound(endEndPoint);
            Autodesk.Revit.DB.Line loBeginingBoundLine = endBeginingPoint.NewLineBound(endEndPoint);
            Autodesk.Revit.DB.Line loEndBoundLine = baseBeginingPoint.NewLineBound(baseEndPoint);

            // baseDir points along the base edge from the layout-end corner to the layout-begin
            // corner. endDir points along the end edge from the layout-begin corner to the
            // layout-end corner. layoutDir points along the layout-end edge from the base side to
            // the end side.
            var baseDir = (CurveUtils.GetEndPoint(loEndBoundLine, 0) - CurveUtils.GetEndPoint(loEndBoundLine, 1)).Normalize();
            var endDir = (CurveUtils.GetEndPoint(loBeginingBoundLine, 1) - CurveUtils.GetEndPoint(loBeginingBoundLine, 0)).Normalize();
            var layoutDir = (CurveUtils.GetEndPoint(endBoundLine, 1) - CurveUtils.GetEndPoint(endBoundLine, 0)).Normalize();

            // AngleTo returns 0 to π, so both degree values lie between 0 and 180. Because baseDir
            // and endDir point opposite ways, parallel base and end edges give angles that sum to
            // 180: a rectangle gives 90 and 90, and 60 on the base side gives 120 on the end side.
            double angleInRad1 = baseDir.AngleTo(layoutDir);
            double angleInRad2 = endDir.AngleTo(layoutDir);

            double angleInDeg1 = angleInRad1 * (180.0 / System.Math.PI);
            double angleInDeg2 = angleInRad2 * (180.0 / System.Math.PI);



            // Each stored edge is named after the support it lies on: bas is on the moved base
            // line, end on the moved end line, direction on the moved layout-begin line and field
            // on the moved layout-end line.
            floorInfo.bas = loEndBoundLine;
            floorInfo.end = loBeginingBoundLine;
            floorInfo.direction = baseBoundLine;
            floorInfo.field = endBoundLine;
            // layoutDirection holds the move result computed for the layout-begin edge, and
            // baseToSupportDir holds the one for the base edge, both as returned earlier by
            // GetMoveVector.
            floorInfo.layoutDirection = loBeginingMove;
            floorInfo.levelElevation = _levelElev;
            floorInfo.baseFieldAngle = angleInDeg1;
            floorInfo.endFieldAngle = angleInDeg2;
            //calculate the direction vector from base to support

            floorInfo.baseToSupportDir = baseMove;

            return floorInfo;
        }
    }
}
