/*
 * Decides whether any panel in a list spans farther than a permitted length, returning true at the
 * first panel that does and false otherwise, including for an empty list. For skewed layouts each
 * panel's span is taken from whichever pair of its points is present, while in parallel layouts
 * every panel is measured straight from bottom to top.
 */
using System.Collections.Generic;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Revit.SmartFloors;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.SmartFloors.Functions
{
    public class LengthCheck
    {
        /// <summary>
        /// topShorter picks which side may be missing: when true, a panel with no top is measured
        /// from bottom to field point, and when false, a panel with no bottom is measured from top
        /// to field point.
        /// </summary>
        public static bool CheckLength(bool notParallel, bool topShorter, List<PointCollection> panelsPoints, double panelLength)
        {
            //Check if the line is not parallel to the panels edges
            if (notParallel)
            {
                for (int i = 0; i < panelsPoints.Count; i++)
                {
                    if (topShorter)
                    {
                        if (panelsPoints[i].top != null && panelsPoints[i].bottom != null)
                        {
                            // Both edge points were found, so the full bottom-to-top distance is
                            // compared; e.g. a span of 6.2 against a panelLength of 6 returns true
                            // at once, without looking at later panels.
                            if (panelsPoints[i].bottom.DistanceTo(panelsPoints[i].top) > panelLength)
                                return true;
                        }
                        else if (panelsPoints[i].top == null && panelsPoints[i].bottom != null
                            && panelsPoints[i].fieldPoint != null
                            && panelsPoints[i].topOrBottomPoint == null)
                        {
                            if (panelsPoints[i].bottom.DistanceTo(panelsPoints[i].fieldPoint) > panelLength)
                                return true;
                        }
                        else
                        {
                            // Any other combination falls back to the projected point and its
                            // intersection, which GetTopBottomPoints sets on at most one panel; a
                            // panel lacking either of them adds nothing.
                            if (panelsPoints[i].topOrBottomPoint != null && panelsPoints[i].topOrBottomPointIntersection != null)
                            {
                                if (panelsPoints[i].topOrBottomPointIntersection.DistanceTo(panelsPoints[i].topOrBottomPoint) > panelLength)
                                    return true;
                            }
                        }
                    }
                    else if (!topShorter)
                    {
                        if (panelsPoints[i].top != null && panelsPoints[i].bottom != null)
                        {
                            if (panelsPoints[i].bottom.DistanceTo(panelsPoints[i].top) > panelLength)
                                return true;
                        }
                        else if (panelsPoints[i].top != null && panelsPoints[i].bottom == null
                        && panelsPoints[i].fieldPoint != null
                                && panelsPoints[i].topOrBottomPoint == null)
                        {
                            if (panelsPoints[i].top.DistanceTo(panelsPoints[i].fieldPoint) > panelLength)
                                return true;
                        }
                        else
                        {
                            if (panelsPoints[i].topOrBottomPoint != null && panelsPoints[i].topOrBottomPointIntersection != null)
                            {
                                if (panelsPoints[i].topOrBottomPointIntersection.DistanceTo(panelsPoints[i].topOrBottomPoint) > panelLength)
                                    return true;
                            }
                        }
                    }
                }
            }
            else
            {
                // In a parallel layout each panel is read as having both a top and a bottom point,
                // so only that one distance is compared.
                for (int i = 0; i < panelsPoints.Count; i++)
                {
                    if (panelsPoints[i].bottom.DistanceTo(panelsPoints[i].top) > panelLength)
                        return true;
                }
            }

            return false;
        }
    }
}
