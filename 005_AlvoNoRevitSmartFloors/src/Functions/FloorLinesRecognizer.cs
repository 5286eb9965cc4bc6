/*
 * Sorts a set of three, four or five curves into the numbered slots of a FloorLines result and
 * computes the corner points where neighbouring slots meet. FindAppropriateLines flattens each
 * curve to the level elevation with MoveLineToSameLevel. It then compares the curve's direction
 * and midpoint distance against four reference lines (base, end, direction, field) and against
 * which supports the SmartFloor has. The curve count picks one of three rule sets. The five-curve
 * rules also remove matched curves from the caller's list and restart the scan. Corner points are
 * written only once every slot used for that count holds a line, and any other count leaves the
 * result as constructed.
 */
using System;
using System.Collections.Generic;
using AlvoNo.Geometry;
using AlvoNo.Revit.SmartFloors.Common;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.SmartFloors.Functions
{
    /// <summary>
    /// Keeps no fields, so one instance can serve any number of calls; every intermediate value
    /// lives in locals of FindAppropriateLines.
    /// </summary>
    public class FloorLinesRecognizer
    {
        public FloorLinesRecognizer() { }
        /// <summary>
        /// Slot assignment depends on the number of curves, the four reference lines, and whether
        /// smartFloor.baseSupport and smartFloor.endSupport are set. The two angles are read only
        /// by the five-curve rules. The returned lines are the flattened copies, not the caller's
        /// curves. With five curves, the list passed in is shortened as lines are matched, because
        /// it is modified in place.
        /// </summary>
        public FloorLines FindAppropriateLines(UIApplication uiApp, SmartFloor smartFloor, double levelElevation, List<Curve> curves, Line lineBase, Line lineEnd, Line lineDirection, Line lineField, double baseFieldAngle, double endFieldAngle)
        {
            // Only the creation application taken from this document is used further on, and only
            // as an argument to MoveLineToSameLevel.
            Document doc = uiApp.ActiveUIDocument.Document;
            UIDocument uiDoc = new UIDocument(doc);
            Autodesk.Revit.Creation.Application appCreation = doc.Application.Create;
            Autodesk.Revit.ApplicationServices.Application app = uiDoc.Application.Application;

            // Unit directions of the four reference lines. Parallel tests below take cross
            // products of unit vectors, so the tolerance compares directly against the sine of the
            // angle between them.
            XYZ lineBaseDirection = (CurveUtils.GetEndPoint(lineBase, 1) - CurveUtils.GetEndPoint(lineBase, 0)).Normalize();
            XYZ lineEndDirection = (CurveUtils.GetEndPoint(lineEnd, 1) - CurveUtils.GetEndPoint(lineEnd, 0)).Normalize();
            XYZ lineDirectionDirection = (CurveUtils.GetEndPoint(lineDirection, 1) - CurveUtils.GetEndPoint(lineDirection, 0)).Normalize();
            XYZ lineFieldDirection = (CurveUtils.GetEndPoint(lineField, 1) - CurveUtils.GetEndPoint(lineField, 0)).Normalize();
            // Unbound copies let a projected midpoint land anywhere on the infinite reference
            // line. The measured distance is then the perpendicular distance to that line, even
            // when the midpoint lies past the reference segment's ends.
            var unboundBase = LineUtils.MakeLineUnbound(lineBase);
            var unboundEnd = LineUtils.MakeLineUnbound(lineEnd);
            var unboundDirection = LineUtils.MakeLineUnbound(lineDirection);
            var unboundField = LineUtils.MakeLineUnbound(lineField);

            FloorLines floorLines = new FloorLines();
            // Hold up to two curves found parallel to the direction line. The four- and five-curve
            // rules need both of them before they can decide which one becomes firstLine.
            Line parallelLine1 = null;
            Line parallelLine2 = null;
            // Captured once before the loop. The five-curve branch removes items from curves, but
            // every later pass still takes that branch because this count does not change.
            int crvCount = curves.Count;
            // Collects curves that no rule placed. Only the four-curve branch adds to it or reads
            // it.
            List<Line> remainedLines = new List<Line>();
            // The bound is re-read on every pass. This lets the five-curve branch shrink the list
            // and set i to -1, so that the increment restarts the scan at index 0.
            for (int i = 0; i < curves.Count; i++)
            {
                Line line = curves[i] as Line;
                // Every rule below works on this flattened copy, and this copy is what gets stored
                // in the slots.
                line = MoveLineToSameLevel(line, levelElevation, appCreation);

                var lineMiddle = LineUtils.GetLineMiddle(line);
                // Direction comes from the caller's curve as given, not from the flattened copy.
                var curveDirection = (CurveUtils.GetEndPoint(curves[i], 1) - CurveUtils.GetEndPoint(curves[i], 0)).Normalize();
                var baseProjection = ProjectionUtils.GetPointProjected(unboundBase, lineMiddle);
                var endProjection = ProjectionUtils.GetPointProjected(unboundEnd, lineMiddle);
                var directionProjection = ProjectionUtils.GetPointProjected(unboundDirection, lineMiddle);
                var fieldProjection = ProjectionUtils.GetPointProjected(unboundField, lineMiddle);

                // Each distance runs from the flattened midpoint to an infinite reference line.
                // The three-curve rules look for the smallest of the four distances. The four- and
                // five-curve rules also treat a distance under 0.0001 as the curve lying on that
                // reference line.
                var baseDistance = baseProjection.DistanceTo(lineMiddle);
                var endDistance = endProjection.DistanceTo(lineMiddle);
                var directionDistance = directionProjection.DistanceTo(lineMiddle);
                var fieldDistance = fieldProjection.DistanceTo(lineMiddle);

                // Triangle rules: firstLine runs along the direction line, secondLine and
                // thirdLine come from the end, field and base references, and which ones apply
                // depends on the supports.
                if (crvCount == 3)
                {
                    // For unit vectors this length is |sin| of the angle between them, so values
                    // under 0.0001 mean parallel or antiparallel. For example, (1,0,0) against
                    // (-1,0,0) gives 0, while (1,0,0) against (0,1,0) gives 1.
                    var crossResult = curveDirection.CrossProduct(lineDirectionDirection).GetLength();
                    // parallelLine2 is never set in this branch, so only the first curve parallel
                    // to the direction line is taken. Any later parallel curve is ignored here.
                    if (parallelLine1 == null && parallelLine2 == null && crossResult < 0.0001)
                    {
                        parallelLine1 = line;
                        floorLines.firstLine = line;
                    }
                    // Applies only when there is an end support and no base support. A curve
                    // nearest the end reference and parallel to it fills secondLine, and once
                    // filled that slot is kept.
                    if(endDistance < baseDistance && endDistance < directionDistance && endDistance < fieldDistance && smartFloor.baseSupport == null && smartFloor.endSupport != null)
                    {
                        crossResult = curveDirection.CrossProduct(lineEndDirection).GetLength();
                        if (crossResult < 0.0001 && floorLines.secondLine == null)
                        {
                            floorLines.secondLine = line;
                        }
                    }
                    // Here the field reference becomes secondLine when only the base support
                    // exists, and thirdLine when only the end support exists. Neither assignment
                    // checks whether the slot is already filled, so a later qualifying curve
                    // replaces an earlier one.
                    if (fieldDistance < endDistance && fieldDistance < directionDistance && fieldDistance < baseDistance) 
                    {
                        if( smartFloor.baseSupport != null && smartFloor.endSupport == null) 
                        { 
                            crossResult = curveDirection.CrossProduct(lineFieldDirection).GetLength();
                            if (crossResult < 0.0001)
                            {
                                floorLines.secondLine = line;
                            }
                        }
                        else if (smartFloor.baseSupport == null && smartFloor.endSupport != null)
                        {
                            crossResult = curveDirection.CrossProduct(lineFieldDirection).GetLength();
                            if (crossResult < 0.0001)
                            {
                                floorLines.thirdLine = line;
                            }
                        }
                    }
                    // With only a base support, the curve nearest the base reference and parallel
                    // to it takes thirdLine, unless thirdLine is already filled.
                    if (smartFloor.baseSupport != null && 
                        baseDistance < endDistance && 
                        baseDistance < directionDistance && baseDistance < fieldDistance &&
                        smartFloor.baseSupport != null && smartFloor.endSupport == null)
                    {
                        crossResult = curveDirection.CrossProduct(lineBaseDirection).GetLength();
                        if (crossResult < 0.0001 && floorLines.thirdLine == null)
                        {
                            floorLines.thirdLine = line;
                        }
                    }
                    // secondLine and thirdLine are only filled when exactly one of the two
                    // supports exists. With both supports or neither, this condition never holds
                    // in the three-curve branch and no points are produced.
                    if (floorLines.firstLine != null &&
                        floorLines.secondLine != null &&
                        floorLines.thirdLine != null)
                    {
                        // Corners of the triangle: first meets third, first meets second, second
                        // meets third. The corners are recomputed on every later pass that still
                        // finds all three lines set.
                        floorLines.firstPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.firstLine, floorLines.thirdLine);
                        floorLines.secondPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.firstLine, floorLines.secondLine);
                        floorLines.thirdPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.secondLine, floorLines.thirdLine);
                    }
                }
                else if (crvCount == 4)
                {
                    // Quadrilateral rules. The two curves parallel to the direction line become
                    // firstLine and thirdLine. The end side becomes secondLine and the base side
                    // becomes fourthLine. When the field reference lies on a side, its slot
                    // depends on the supports.
                    var crossResult = curveDirection.CrossProduct(lineDirectionDirection).GetLength();
                    // Set when this curve was placed in any slot or kept as a parallel candidate.
                    // Curves left unset go to remainedLines.
                    bool isDefined = false;
                    // The first parallel curve is only remembered. continue skips the rest of the
                    // pass, so that curve never reaches remainedLines or the i == 3 fallbacks,
                    // even when it is the last curve.
                    if (parallelLine1 == null && parallelLine2 == null)
                    {
                        if (crossResult < 0.0001)
                        {
                            parallelLine1 = line;
                            isDefined = true;
                            continue;
                        }
                    }

                    if (parallelLine1 != null && parallelLine2 == null)
                    {
                        if (crossResult < 0.0001) 
                        {
                            parallelLine2 = line;
                            isDefined = true;
                        }

                    }

                    // Runs once, on the pass that supplies the second parallel curve, because
                    // afterwards firstLine and thirdLine are no longer null. The parallel curve
                    // whose midpoint is closer to the infinite direction line becomes firstLine.
                    // For example, distances of 0 and 3 make parallelLine1 firstLine and
                    // parallelLine2 thirdLine.
                    if (parallelLine1 != null && parallelLine2 != null)
                    {
                        if (floorLines.firstLine == null && floorLines.thirdLine == null)
                        { 
                        XYZ projectionLineDx = LineUtils.GetLineMiddle(parallelLine1);
                        XYZ projectionLineSd = LineUtils.GetLineMiddle(parallelLine2);
                        var myproject1 = ProjectionUtils.GetPointProjected(unboundDirection, projectionLineDx);
                        var myproject2 = ProjectionUtils.GetPointProjected(unboundDirection, projectionLineSd);

                        var distanceProject1 = myproject1.DistanceTo(projectionLineDx);
                        var distanceProject2 = myproject2.DistanceTo(projectionLineSd);
                        if (distanceProject1 < distanceProject2) 
                        {
                            floorLines.firstLine = parallelLine1;
                            floorLines.thirdLine = parallelLine2;
                            // Until all four slots are filled, continue ends this pass right after
                            // the ordering. The curve just stored as parallelLine2 therefore skips
                            // the base, end and field checks and the i == 3 fallbacks.
                            if (floorLines.firstLine == null || floorLines.secondLine == null || floorLines.thirdLine == null || floorLines.fourthLine == null)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            floorLines.firstLine = parallelLine2;
                            floorLines.thirdLine = parallelLine1;
                            if (floorLines.firstLine == null || floorLines.secondLine == null || floorLines.thirdLine == null || floorLines.fourthLine == null)
                            {
                                continue;
                            }
                        }
                        }
                    }
                     
                    // A curve lying on the base reference (distance under 0.0001) and parallel to
                    // it fills fourthLine, but only while there is a base support and the slot is
                    // empty.
                    if (smartFloor.baseSupport != null && baseDistance < 0.0001 && floorLines.fourthLine == null)
                    {
                        crossResult = curveDirection.CrossProduct(lineBaseDirection).GetLength();
                        if (crossResult < 0.0001)
                        {
                            floorLines.fourthLine = line;
                            isDefined = true;
                        }
                    }

                    // A curve lying on the end reference and parallel to it fills secondLine, with
                    // the same conditions applied to the end support.
                    if (smartFloor.endSupport != null && endDistance < 0.0001 && floorLines.secondLine == null)
                    {
                        crossResult = curveDirection.CrossProduct(lineEndDirection).GetLength();
                        if (crossResult < 0.0001)
                        {
                            floorLines.secondLine = line;
                            isDefined = true;
                        }
                    }

                    // A curve lying on the field reference and parallel to it is placed by support
                    // combination. End support only gives fourthLine, base support only gives
                    // secondLine, and both supports give thirdLine. With no supports, this curve
                    // is not placed here.
                    if (fieldDistance < 0.0001)
                    {
                        crossResult = curveDirection.CrossProduct(lineFieldDirection).GetLength();
                        if (crossResult < 0.0001)
                        {
                            if (smartFloor.endSupport != null && smartFloor.baseSupport == null)
                            {
                                if (floorLines.fourthLine == null)
                                {
                                    floorLines.fourthLine = line;
                                    isDefined = true;
                                }
                            }
                            else if (smartFloor.baseSupport != null && smartFloor.endSupport == null)
                            {
                                if (floorLines.secondLine == null)
                                {
                                    floorLines.secondLine = line;
                                    isDefined = true;
                                }
                            }
                            else if (smartFloor.baseSupport != null && smartFloor.endSupport != null)
                            {
                                if (floorLines.thirdLine == null)
                                {
                                    floorLines.thirdLine = line;
                                    isDefined = true;
                                }
                            }
                        }
                    }
                    // Fallback for curves that did not lie on any reference: match by direction,
                    // then require that reference to be the nearest of the four. Unlike the checks
                    // above, these assignments need no support and no distance under 0.0001.
                    if (!isDefined)
                    {
                        // Comparing against both the direction and its negation accepts a curve
                        // drawn in either sense. For example, (0,1,0) matches a base direction of
                        // (0,-1,0).
                        if (curveDirection.IsAlmostEqualTo(lineBaseDirection) || curveDirection.IsAlmostEqualTo(lineBaseDirection.Negate()))
                        {
                            if (baseDistance < endDistance && baseDistance < directionDistance && baseDistance < fieldDistance)
                            {
                                floorLines.fourthLine = line;
                                isDefined = true;
                            }
                        }
                        if (curveDirection.IsAlmostEqualTo(lineEndDirection) || curveDirection.IsAlmostEqualTo(lineEndDirection.Negate()))
                        {
                            if (endDistance < baseDistance && endDistance < directionDistance && endDistance < fieldDistance)
                            {
                                floorLines.secondLine = line;
                                isDefined = true;
                            }
                        }
                        // A direction-parallel curve that is nearest the direction line goes back
                        // into the parallel candidate tracking. This uses the same
                        // first-then-second order as the checks above, including the continue for
                        // the first candidate.
                        if (curveDirection.IsAlmostEqualTo(lineDirectionDirection) || curveDirection.IsAlmostEqualTo(lineDirectionDirection.Negate()))
                        {
                            if (directionDistance < baseDistance && directionDistance < endDistance && directionDistance < fieldDistance)
                            {
                                if (parallelLine1 == null && parallelLine2 == null)
                                {
                                    if (crossResult < 0.0001)
                                    {
                                        parallelLine1 = line;
                                        isDefined = true;
                                        continue;
                                    }
                                }

                                if (parallelLine1 != null && parallelLine2 == null)
                                {
                                    if (crossResult < 0.0001)
                                    {
                                        parallelLine2 = line;
                                        isDefined = true;
                                    }

                                }
                            }
                        }
                        // Same support-based slot choice as the field check above, but the curve
                        // only needs to be nearest the field reference rather than lie on it.
                        if (curveDirection.IsAlmostEqualTo(lineFieldDirection) || curveDirection.IsAlmostEqualTo(lineFieldDirection.Negate()))
                        {
                            if (fieldDistance < baseDistance && fieldDistance < endDistance && fieldDistance < directionDistance)
                            {
                                if (smartFloor.endSupport != null && smartFloor.baseSupport == null)
                                {
                                    if (floorLines.fourthLine == null)
                                    {
                                        floorLines.fourthLine = line;
                                        isDefined = true;
                                    }
                                }
                                else if (smartFloor.baseSupport != null && smartFloor.endSupport == null)
                                {
                                    if (floorLines.secondLine == null)
                                    {
                                        floorLines.secondLine = line;
                                        isDefined = true;
                                    }
                                }
                                else if (smartFloor.baseSupport != null && smartFloor.endSupport != null)
                                {
                                    if (floorLines.thirdLine == null)
                                    {
                                        floorLines.thirdLine = line;
                                        isDefined = true;
                                    }
                                }
                            }
                        }
                    }

                    // Curves that no rule placed are kept so the last pass can fill a gap with
                    // them.
                    if (!isDefined)
                    {
                        remainedLines.Add(line);
                    }

                    // With exactly four curves and no removals in this branch, i == 3 marks the
                    // last curve. If only one parallel curve was ever found, it still becomes
                    // firstLine.
                    if (i == 3 && parallelLine1 != null && parallelLine2 == null && floorLines.firstLine == null)
                    {
                        floorLines.firstLine = parallelLine1;
                    }

                    // Only remainedLines[0] is used. It fills the first empty slot in the order
                    // first, second, third, fourth, so at most one gap is closed this way.
                    if (i == 3 && remainedLines.Count > 0)
                    {
                        if (floorLines.firstLine == null)
                        {
                            floorLines.firstLine = remainedLines[0];
                        }
                        else if (floorLines.secondLine == null)
                        {
                            floorLines.secondLine = remainedLines[0];
                        }
                        else if (floorLines.thirdLine == null)
                        {
                            floorLines.thirdLine = remainedLines[0];
                        }
                        else if (floorLines.fourthLine == null)
                        {
                            floorLines.fourthLine = remainedLines[0];
                        }

                    }

                    // Corners of the quadrilateral in order around it: first with fourth, first
                    // with second, second with third, third with fourth.
                    if (floorLines.firstLine != null && floorLines.secondLine != null && floorLines.thirdLine != null && floorLines.fourthLine != null)
                    { 
                        floorLines.firstPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.firstLine, floorLines.fourthLine);
                        floorLines.secondPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.firstLine, floorLines.secondLine);
                        floorLines.thirdPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.secondLine, floorLines.thirdLine);
                        floorLines.fourthPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.thirdLine, floorLines.fourthLine);
                    }

                }
                else if (crvCount == 5)
                {
                    // Parallel measures against the base, end and field references for the current
                    // curve. They are taken before any removal from curves on this pass.
                    var baseCross = curveDirection.CrossProduct(lineBaseDirection).GetLength();
                    var endCross = curveDirection.CrossProduct(lineEndDirection).GetLength();
                    var fieldCross = curveDirection.CrossProduct(lineFieldDirection).GetLength();
                    // Pentagon rules. Two curves parallel to the direction line give firstLine and
                    // either thirdLine or fourthLine, the end side gives secondLine, the base side
                    // gives fifthLine, and curves parallel to the field fill the remaining slot of
                    // the two.
                    if (curveDirection.CrossProduct(lineDirectionDirection).GetLength() < 0.0001)
                    {
                        if (parallelLine1 == null || parallelLine2 == null)
                        {
                            if (parallelLine1 == null && parallelLine2 == null)
                            {
                                parallelLine1 = line;
                                floorLines.firstLine = line;
                                // Removing the matched curve and setting i to -1 makes the loop
                                // increment restart at index 0. Curves skipped before this point
                                // are then checked again under the new state.
                                curves.RemoveAt(i);
                                i = -1;
                                
                            }

                            else if (parallelLine1 != null && parallelLine2 == null)
                            {
                                parallelLine2 = line;
                                curves.RemoveAt(i);
                                i = -1;
                            }
                            // Ordering runs on the pass that supplies the second parallel curve.
                            // firstLine always goes to the parallel curve nearer the infinite
                            // direction line. The angles decide whether the other parallel curve
                            // is the third or the fourth side.
                            if (parallelLine1 != null && parallelLine2 != null)
                            {
                                XYZ projectionLineDx = LineUtils.GetLineMiddle(parallelLine1);
                                XYZ projectionLineSd = LineUtils.GetLineMiddle(parallelLine2);
                                
                                
                                var myproject1 = ProjectionUtils.GetPointProjected(unboundDirection, projectionLineDx);
                                var myproject2 = ProjectionUtils.GetPointProjected(unboundDirection, projectionLineSd);

                                var distanceProject1 = myproject1.DistanceTo(projectionLineDx);
                                var distanceProject2 = myproject2.DistanceTo(projectionLineSd);
                                // The inner distance tests repeat this outer one. Inside this arm,
                                // parallelLine1 is therefore always firstLine, and inside the else
                                // arm it is always parallelLine2.
                                if (distanceProject1 < distanceProject2)
                                {
                                    // Angles are rounded to three decimals before comparing with
                                    // 90 and with each other. Base 60 with end 80 sends the other
                                    // curve to thirdLine. Base 60 with end 120, or base 80 with
                                    // end 60, sends it to fourthLine. At 90 or above, the
                                    // unrounded comparison base < end picks fourthLine (100 and
                                    // 120), and otherwise thirdLine is picked (120 and 100).
                                    if (Math.Round(baseFieldAngle, 3) < 90)
                                    {
                                        if (Math.Round(baseFieldAngle, 3) < Math.Round(endFieldAngle, 3))
                                        {
                                            if (Math.Round(endFieldAngle, 3) < 90) 
                                            {
                                                if (distanceProject1 < distanceProject2) 
                                                {
                                                    floorLines.firstLine = parallelLine1;
                                                    floorLines.thirdLine = parallelLine2;
                                                }
                                                else
                                                {
                                                    floorLines.firstLine = parallelLine2;
                                                    floorLines.thirdLine = parallelLine1;
                                                }
                                            }
                                            else 
                                            {
                                                if (distanceProject1 < distanceProject2)
                                                {
                                                    floorLines.firstLine = parallelLine1;
                                                    floorLines.fourthLine = parallelLine2;
                                                }
                                                else
                                                {
                                                    floorLines.firstLine = parallelLine2;
                                                    floorLines.fourthLine = parallelLine1;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (distanceProject1 < distanceProject2)
                                            {
                                                floorLines.firstLine = parallelLine1;
                                                floorLines.fourthLine = parallelLine2;
                                            }
                                            else
                                            {
                                                floorLines.firstLine = parallelLine2;
                                                floorLines.fourthLine = parallelLine1;
                                            }
                                        }
                                    }
                                    else if (baseFieldAngle < endFieldAngle)
                                    {
                                        if (distanceProject1 < distanceProject2)
                                        {
                                            floorLines.firstLine = parallelLine1;
                                            floorLines.fourthLine = parallelLine2;
                                        }
                                        else
                                        {
                                            floorLines.firstLine = parallelLine2;
                                            floorLines.fourthLine = parallelLine1;
                                        }
                                    }
                                    else
                                    {
                                        if (distanceProject1 < distanceProject2)
                                        {
                                            floorLines.firstLine = parallelLine1;
                                            floorLines.thirdLine = parallelLine2;
                                        }
                                        else
                                        {
                                            floorLines.firstLine = parallelLine2;
                                            floorLines.thirdLine = parallelLine1;
                                        }
                                    }
                                    
                                }

                                else
                                {
                                    // Uses the same angle rules as the arm above, with one extra
                                    // case. When baseFieldAngle rounds to 90 or more, the
                                    // fourthLine choice also applies if the two angles are nearly
                                    // equal. Math.Round rounds their difference to a whole number
                                    // before the 0.0001 test. With base 100.3 and end 100,
                                    // Round(0.3) is 0, so this arm picks fourthLine, while the arm
                                    // above would pick thirdLine.
                                    if (Math.Round(baseFieldAngle, 3) < 90)
                                    {
                                        if (Math.Round(baseFieldAngle, 3) < Math.Round(endFieldAngle, 3))
                                        {
                                            if (Math.Round(endFieldAngle, 3) < 90)
                                            {
                                                if (distanceProject1 < distanceProject2)
                                                {
                                                    floorLines.firstLine = parallelLine1;
                                                    floorLines.thirdLine = parallelLine2;
                                                }
                                                else
                                                {
                                                    floorLines.firstLine = parallelLine2;
                                                    floorLines.thirdLine = parallelLine1;
                                                }
                                            }
                                            else
                                            {
                                                if (distanceProject1 < distanceProject2)
                                                {
                                                    floorLines.firstLine = parallelLine1;
                                                    floorLines.fourthLine = parallelLine2;
                                                }
                                                else
                                                {
                                                    floorLines.firstLine = parallelLine2;
                                                    floorLines.fourthLine = parallelLine1;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (distanceProject1 < distanceProject2)
                                            {
                                                floorLines.firstLine = parallelLine1;
                                                floorLines.fourthLine = parallelLine2;
                                            }
                                            else
                                            {
                                                floorLines.firstLine = parallelLine2;
                                                floorLines.fourthLine = parallelLine1;
                                            }
                                        }
                                    }
                                    else if (baseFieldAngle < endFieldAngle || Math.Abs(Math.Round(baseFieldAngle - endFieldAngle)) < 0.0001)
                                    {
                                        if (distanceProject1 < distanceProject2)
                                        {
                                            floorLines.firstLine = parallelLine1;
                                            floorLines.fourthLine = parallelLine2;
                                        }
                                        else
                                        {
                                            floorLines.firstLine = parallelLine2;
                                            floorLines.fourthLine = parallelLine1;
                                        }
                                    }
                                    else
                                    {
                                        if (distanceProject1 < distanceProject2)
                                        {
                                            floorLines.firstLine = parallelLine1;
                                            floorLines.thirdLine = parallelLine2;
                                        }
                                        else
                                        {
                                            floorLines.firstLine = parallelLine2;
                                            floorLines.thirdLine = parallelLine1;
                                        }
                                    }
                                }
                                // Restarts the scan after ordering, so curves met before both
                                // parallel curves were known are checked against the side rules.
                                i = -1;
                            }
                        }
                    }
                    // Side rules apply only once both parallel curves are known. Each match
                    // removes the curve and restarts the scan.
                    if (parallelLine1 != null && parallelLine2 != null)
                    {
                        // A curve parallel to the end reference and lying on it becomes
                        // secondLine. continue moves straight to the restarted scan.
                        if (floorLines.secondLine == null && endCross <0.0001 && endDistance < 0.0001)
                        {
                            floorLines.secondLine = line;
                            curves.RemoveAt(i);
                            i = -1;
                            continue;
                        }

                        // A curve parallel to the base reference and lying on it becomes
                        // fifthLine.
                        if (floorLines.fifthLine == null && baseCross < 0.0001 && baseDistance < 0.0001)
                        {
                            floorLines.fifthLine = line;
                            curves.RemoveAt(i);
                            i = -1;
                            continue;
                        }

                        // Field-parallel curves need no distance test. They fill thirdLine or
                        // fourthLine, whichever is still empty, in the order the scan meets them.
                        // There is no continue here, so the corner check below still runs on this
                        // pass.
                        if (fieldCross < 0.0001)
                        {
                            if (floorLines.thirdLine == null)
                            {
                                floorLines.thirdLine = line;
                                curves.RemoveAt(i);
                                i = -1;
                            }
                            else if (floorLines.fourthLine == null)
                            {
                                floorLines.fourthLine = line;
                                curves.RemoveAt(i);
                                i = -1;
                            }
                        }
                    }

                    // Corners of the pentagon in order around it: first with fifth, first with
                    // second, second with third, third with fourth, fourth with fifth.
                    if (floorLines.firstLine != null && floorLines.secondLine != null && floorLines.thirdLine != null && floorLines.fourthLine != null && floorLines.fifthLine != null) 
                    {
                        floorLines.firstPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.firstLine, floorLines.fifthLine);
                        floorLines.secondPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.firstLine, floorLines.secondLine);
                        floorLines.thirdPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.secondLine, floorLines.thirdLine);
                        floorLines.fourthPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.thirdLine, floorLines.fourthLine);
                        floorLines.fifthPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.fourthLine, floorLines.fifthLine);

                        // Whether a curve lands in thirdLine or fourthLine depends only on scan
                        // order. If any corner comes back null, the two are swapped and all five
                        // corners are computed once more.
                        if(floorLines.firstPoint == null || floorLines.secondPoint == null || floorLines.thirdPoint == null || floorLines.fourthPoint == null || floorLines.fifthPoint == null)
                        {
                            var temp = floorLines.thirdLine;
                            floorLines.thirdLine = floorLines.fourthLine;
                            floorLines.fourthLine = temp;
                            floorLines.firstPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.firstLine, floorLines.fifthLine);
                            floorLines.secondPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.firstLine, floorLines.secondLine);
                            floorLines.thirdPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.secondLine, floorLines.thirdLine);
                            floorLines.fourthPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.thirdLine, floorLines.fourthLine);
                            floorLines.fifthPoint = IntersectionUtils.GetLinesIntersectionPoint(floorLines.fourthLine, floorLines.fifthLine);
                        }
                    }
                }
            }
            // The slots and points may be only partly filled when the rules for the given count
            // never completed.
            return floorLines;
        }

        /// <summary>
        /// Replaces the Z of both endpoints with levelElevation and keeps X and Y. For example,
        /// endpoints (0,0,3) and (4,0,5) at elevation 0 become (0,0,0) and (4,0,0), so all distance
        /// and intersection work happens in one horizontal plane.
        /// </summary>
        public static Line MoveLineToSameLevel(Line line, double levelElevation, Autodesk.Revit.Creation.Application appCreation)
        {
            XYZ lineStart = new XYZ(CurveUtils.GetEndPoint(line, 0).X, CurveUtils.GetEndPoint(line, 0).Y, levelElevation);
            XYZ lineEnd = new XYZ(CurveUtils.GetEndPoint(line, 1).X, CurveUtils.GetEndPoint(line, 1).Y, levelElevation);
            line = LineUtils.NewLineBound(lineStart, lineEnd);
            return line;
        }
    }
}
