/*
 * Computes positions along a floor layout line and finds where a line through each position, at
 * right angles to the layout, crosses the floor's boundary lines. GetMiddleLayoutLinePoints steps
 * from the start point by widths, marks cast points where a hole of more than 0.001 sits at the
 * beginning, middle or end, and closes with the end point. GetTopBottomPoints turns such points,
 * held in a FloorInsertionInformation, into PointCollection entries of boundary crossings. For
 * skewed layouts it also adds a last point and a projected point. Those entries carry the fields
 * that CheckLength measures.
 */
using System.Collections.Generic;
using AlvoNo.Geometry;
using AlvoNo.Revit.SmartFloors.Common;
using Autodesk.Revit.DB;


namespace AlvoNo.Revit.SmartFloors.Functions
{
    public class PointsCollector
    {
        public List<LayoutPoints> GetMiddleLayoutLinePoints(FloorType precastFloor, FloorType castFloor, string position, int numberOfFloorsToInsert, int middlePosition, double length, double width, double hole, XYZ startPoint, XYZ endPoint, XYZ layoutDirection)
        {
            //Initialize list and points to insert
            List<LayoutPoints> layoutPoints = new List<LayoutPoints>();
            LayoutPoints toInsert = null;

            //Insert the first point intersection
            if (position == "begining" && hole > 0.001)
            {
                toInsert = new LayoutPoints(castFloor, startPoint, true);
            }
            else
            {
                toInsert = new LayoutPoints(precastFloor, startPoint, false);
            }
            layoutPoints.Add(toInsert);

            //Insert points between the first and last intersection
            if (position == "begining" && hole > 0.001)
            {
                // Example with hole 0.5, width 1.2 and three floors: cast points at 0 and 0.5,
                // then precast points at 1.7 and 2.9 from the start, each shifted by the hole.
                for (int i = 0; i < numberOfFloorsToInsert; i++)
                {
                    if (i == 0)
                    {
                        LayoutPoints castPanelToInsert = new LayoutPoints(castFloor, startPoint + (layoutDirection * hole), true);
                        layoutPoints.Add(castPanelToInsert);
                        continue;
                    }
                    LayoutPoints layoutPointsToInsert = new LayoutPoints(precastFloor, startPoint + (layoutDirection * (hole + (width * (i)))), false);
                    layoutPoints.Add(layoutPointsToInsert);
                }
            }
            else if (position == "middle" && hole > 0.001)
            {
                for (int i = 1; i <= numberOfFloorsToInsert; i++)
                {
                    // Example with middlePosition 2, width 1.2, hole 0.5 and four floors: precast
                    // at 1.2 and 2.4, the cast point at 2.9 (hole plus two widths), then precast
                    // at 4.1, so every point after the cast one is shifted by the hole.
                    if (i == middlePosition + 1)
                    {
                        LayoutPoints castPointToInsert = new LayoutPoints(castFloor, startPoint + (layoutDirection * (hole + (width * (i - 1)))), true);
                        layoutPoints.Add(castPointToInsert);
                        continue;
                    }
                    else if (i <= middlePosition)
                    {
                        LayoutPoints layoutPointsToInsert0 = new LayoutPoints(precastFloor, startPoint + (layoutDirection * (width * (i))), false);
                        layoutPoints.Add(layoutPointsToInsert0);
                        continue;
                    }
                    else if (i > middlePosition + 1)
                    {
                        LayoutPoints layoutPointsToInsert2 = new LayoutPoints(precastFloor, startPoint + (layoutDirection * (hole + (width * (i - 1)))), false);
                        layoutPoints.Add(layoutPointsToInsert2);
                        continue;
                    }
                }
            }

            else if (position == "begining" || (position == "middle" && hole < 0.001))
            {
                // Without a hole only the inner joints are added, numberOfFloorsToInsert minus one
                // of them; e.g. three floors of width 1.2 give 1.2 and 2.4. A beginning position
                // reaches this branch only when the hole is 0.001 or less, since larger holes took
                // the first branch.
                for (int i = 1; i <= numberOfFloorsToInsert - 1; i++)
                {
                    LayoutPoints layoutPointsToInsert1 = new LayoutPoints(precastFloor, startPoint + (layoutDirection * (width * (i))), false);
                    layoutPoints.Add(layoutPointsToInsert1);
                }
            }
            else if (position == "end")
            {
                // Points go at one to numberOfFloorsToInsert widths from the start, with no hole
                // offset; when a hole is set, the end point is then marked cast.
                for (int i = 0; i < numberOfFloorsToInsert; i++)
                {
                    if (i == 0)
                    {
                        LayoutPoints layoutPointsToInsert1 = new LayoutPoints(precastFloor, startPoint + (layoutDirection * width), false);
                        layoutPoints.Add(layoutPointsToInsert1);
                        continue;
                    }
                    LayoutPoints layoutPointsToInsert2 = new LayoutPoints(precastFloor, startPoint + (layoutDirection * (width * (i + 1))), false);
                    layoutPoints.Add(layoutPointsToInsert2);
                }
            }

            //Insert of the last point intersection
            LayoutPoints toInsertEnd = null;
            if (position == "end" && hole > 0.001)
            {
                toInsertEnd = new LayoutPoints(castFloor, endPoint, true);
            }
            else if (numberOfFloorsToInsert == 0)
            {
                toInsertEnd = new LayoutPoints(castFloor, endPoint, true);
            }
            else
            {
                toInsertEnd = new LayoutPoints(precastFloor, endPoint, false);
            }

            // The end point is skipped when a point already lies within 0.0001 of it, so steps
            // that land exactly on the end do not produce a duplicate.
            bool check = true;
            for (int i = 0; i < layoutPoints.Count; i++)
            {
                if (endPoint.DistanceTo(layoutPoints[i].point) < 0.0001)
                {
                    check = false;
                    break;
                }
            }

            if (check)
                layoutPoints.Add(toInsertEnd);
            

            return layoutPoints;
        }

        /// <summary>
        /// Entries match the layout points index by index, except that the skewed branch may drop
        /// one fully empty entry at the end.
        /// </summary>
        public List<PointCollection> GetTopBottomPoints(Document _document, FloorInsertionInformation floorInformation, Autodesk.Revit.Creation.Application appCreation)
        {
            List<PointCollection> points = new List<PointCollection>();

            //Series for equal spacing between panels
            if (!floorInformation.notParallel)
            {
                for (int i = 0; i < floorInformation.layoutPoints.Count; i++)
                {
                    XYZ lineEnd = floorInformation.startPoint + floorInformation.layoutDirection * floorInformation.length;
                    XYZ lineToIntersect = null;
                    // For the first point the direction is aimed at the far end of the layout
                    // line; every other point uses the plain layout direction.
                    if (i == 0)
                    {
                        lineToIntersect = (lineEnd - floorInformation.layoutPoints[i].point).Normalize();
                    }
                    else
                    {
                        lineToIntersect = floorInformation.layoutDirection;
                    }

                    // The cross product with normalVector is perpendicular to both vectors. A
                    // short bound line along it through the layout point is made unbound, so its
                    // crossings with the boundary lines are found however far away they lie.
                    XYZ unboundDirection = floorInformation.normalVector.CrossProduct(lineToIntersect);

                    var unboundLine = LineUtils.MakeLineUnbound(LineUtils.NewLineBound(floorInformation.layoutPoints[i].point + (unboundDirection * 2), floorInformation.layoutPoints[i].point));
                    XYZ top = IntersectionUtils.GetLinesIntersectionPoint(floorInformation.unboundLineEnd1, unboundLine);
                    XYZ bottom = IntersectionUtils.GetLinesIntersectionPoint(floorInformation.unboundLineBase1, unboundLine);

                    PointCollection pointsCol = new PointCollection(
                        top,
                        bottom,
                        floorInformation.layoutPoints[i].floorType,
                        floorInformation.layoutPoints[i].castFloor
                        );

                    points.Add(pointsCol);
                }
            }
            //Series for random spacing between panels
            else if (floorInformation.notParallel)
            {
                // pointToProject is dropped onto the start-to-end line, and its distance from the
                // start decides below which layout point receives it.
                XYZ droppedPoint = ProjectionUtils.GetPointProjected(LineUtils.NewLineBound(floorInformation.startPoint, floorInformation.endPoint), floorInformation.pointToProject);
                XYZ end = floorInformation.startPoint + (floorInformation.layoutDirection * floorInformation.length);
                double distanceToProject = droppedPoint.DistanceTo(floorInformation.startPoint);

                XYZ lineToIntersect = null;
                for (int i = 0; i < floorInformation.layoutPoints.Count; i++)
                {
                    lineToIntersect = null;
                    if (i == 0)
                    {
                        // Here the first direction points from the end back toward the layout
                        // point, the reverse of the parallel branch; because the line is made
                        // unbound, the sign does not change which crossings are found.
                        lineToIntersect = (floorInformation.layoutPoints[i].point - end).Normalize();
                    }
                    else
                    {
                        lineToIntersect = floorInformation.layoutDirection;
                    }

                    XYZ unboundDirection = floorInformation.normalVector.CrossProduct(lineToIntersect);

                    var unboundLine = LineUtils.MakeLineUnbound(LineUtils.NewLineBound(floorInformation.layoutPoints[i].point + (unboundDirection * 2), floorInformation.layoutPoints[i].point));
                    XYZ top = IntersectionUtils.GetLinesIntersectionPoint(floorInformation.end, unboundLine);
                    XYZ bottom = IntersectionUtils.GetLinesIntersectionPoint(floorInformation.bas, unboundLine);
                    // Any of the three crossings may be null, which is why later loops and
                    // CheckLength test each field before use.
                    XYZ field = IntersectionUtils.GetLinesIntersectionPoint(floorInformation.field, unboundLine);

                    PointCollection pointsCol = new PointCollection(
                        top,
                        bottom,
                        field,
                        null, null, null,
                        floorInformation.layoutPoints[i].floorType,
                        floorInformation.layoutPoints[i].castFloor
                        );

                    points.Add(pointsCol);
                }

                // The lastPoint goes to the first entry that found no crossing at all, or else to
                // the final entry, so exactly one entry of a non-empty list receives it.
                for (int i = 0; i < floorInformation.layoutPoints.Count; i++)
                {
                    if (points[i].top == null
                    && points[i].bottom == null
                    && points[i].fieldPoint == null
                    && points[i].topOrBottomPoint == null
                    && points[i].topOrBottomPointIntersection == null
                    && points[i].lastPoint == null)
                    {
                        points[i].lastPoint = floorInformation.lastPoint;
                        break;
                    }
                    if (i == floorInformation.layoutPoints.Count - 1)
                    {
                        points[i].lastPoint = floorInformation.lastPoint;
                        break;
                    }
                }

                // Only the first layout point lying farther from the start than the dropped point
                // gets pointToProject; e.g. with the dropped point 3.0 from the start and points
                // at 0, 1.2, 2.4 and 3.6, index 3 receives it. Its partner is where a
                // perpendicular through the dropped point meets the base line, failing that the
                // end line, failing that the field line.
                for (int i = 0; i < floorInformation.layoutPoints.Count; i++)
                {
                    var startPoint = floorInformation.startPoint;
                    var distancePointToStart = startPoint.DistanceTo(floorInformation.layoutPoints[i].point);

                    if (distancePointToStart > distanceToProject)
                    {
                        XYZ unboundDirectio = floorInformation.normalVector.CrossProduct(floorInformation.layoutDirection);
                        var unboundLin = LineUtils.MakeLineUnbound(LineUtils.NewLineBound(droppedPoint + (unboundDirectio * 2), droppedPoint));
                        XYZ topo = IntersectionUtils.GetLinesIntersectionPoint(floorInformation.end, unboundLin);
                        XYZ bottomo = IntersectionUtils.GetLinesIntersectionPoint(floorInformation.bas, unboundLin);
                        XYZ fieldo = IntersectionUtils.GetLinesIntersectionPoint(floorInformation.field, unboundLin);

                        points[i].topOrBottomPoint = floorInformation.pointToProject;
                        if (bottomo != null)
                        {
                            points[i].topOrBottomPointIntersection = bottomo;
                            break;
                        }
                        else if (topo != null)
                        {
                            points[i].topOrBottomPointIntersection = topo;
                            break;
                        }
                        else if (fieldo != null)
                        {
                            points[i].topOrBottomPointIntersection = fieldo;
                            break;
                        }
                        // The loop stops at that first matching point even when no crossing was
                        // found, leaving its intersection unset here.
                        break;
                    }
                }

                // At most one entry is removed: the first that still has no point. The second loop
                // gave the first empty entry a lastPoint, so that entry is kept and only a later
                // empty entry can be removed here.
                for (int i = 0; i < floorInformation.layoutPoints.Count; i++)
                {
                    if (points[i].top == null
                    && points[i].bottom == null
                    && points[i].fieldPoint == null
                    && points[i].topOrBottomPoint == null
                    && points[i].topOrBottomPointIntersection == null
                    && points[i].lastPoint == null)
                    {
                        points.RemoveAt(i);
                        break;
                    }
                }
            }
            return points;
        }
    }
}
