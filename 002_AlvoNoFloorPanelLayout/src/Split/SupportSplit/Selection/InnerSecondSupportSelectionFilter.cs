/*
 * Selection filter for the second of two inner supports: a candidate wall, beam or grid is
 * accepted only when its core center line, flattened to Z = 0, runs along the unbounded line of
 * the first support and every point of it projects onto the given floor face. The constructor
 * flattens the first support's curve and any existing support curves once. Each AllowElement call
 * then compares the hovered candidate against these stored copies. A candidate that touches an
 * existing support, or whose join with the first support lies on one, is rejected.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using AlvoNo.ElementUtils;
using AlvoNo.Geometry;
using AlvoNo.Utilities;
using AlvoNo.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Selection
{
    public class InnerSecondSupportSelectionFilter : ISelectionFilter
    {
        /// <summary>
        /// UniqueId strings of elements that may not be picked; the list is held by reference, so
        /// later changes by the caller apply here too.
        /// </summary>
        private IList<String> _excludedGuids;
        private Face _floorFace;
        private Curve _curveToCompareZ0;
        private Curve _curveToCompareUnbound;
        /// <summary>
        /// Existing support curves flattened to Z = 0; stays null when none are passed, and then
        /// the overlap checks in AllowElement are skipped.
        /// </summary>
        private List<Curve> _innerSupportCurves;


        public InnerSecondSupportSelectionFilter(IList<String> excludedGuids, Face floorFace,Curve curveToCompare, List<Curve> innerSupportCurves)
        {
            if (excludedGuids == null)
            {
                throw new ArgumentNullException(nameof(excludedGuids));
            }

            if (floorFace == null)
            {
                throw new ArgumentNullException("Floor face cannot be null");
            }

            if(curveToCompare == null)
            {
                throw new ArgumentNullException("Curve to compare cannot be null");
            }

            if (!innerSupportCurves.IsNullOrEmptyIList())
            {
                _innerSupportCurves = new List<Curve>();
                innerSupportCurves.ForEach(c => { _innerSupportCurves.Add(c.GetHorizontalLineZ0()); });
            }

            this._excludedGuids = excludedGuids;
            this._floorFace = floorFace;
            this._curveToCompareZ0 = curveToCompare.Clone().GetHorizontalLineZ0();
            // A second clone is made unbound, so the collinearity test in AllowElement compares
            // against the infinite line through the first support rather than its segment; cloning
            // keeps MakeUnbound from changing the caller's curve.
            this._curveToCompareUnbound = curveToCompare.Clone().GetHorizontalLineZ0();
            this._curveToCompareUnbound.MakeUnbound();

        }
        public bool AllowElement(Element element)
        {
            bool elementIsSupport = (SupportSelectionUtils.IsValidInnerSupportWall(element) || SupportSelectionUtils.IsValidBeam(element) || SupportSelectionUtils.IsValidGrid(element)) && !IsExcluded(element);
            if (elementIsSupport)
            {
                try
                {
                    var curve = SupportInfo.ExtractCoreCenterLine(element);
                    // When no core center line is found, the element keeps the result of the type
                    // and exclusion checks.
                    if (curve != null)
                    {
                        var curveZ0 = curve.Clone().GetHorizontalLineZ0();
                        if (!_innerSupportCurves.IsNullOrEmptyIList())
                        {
                            // Joins the candidate and the first support through their most distant
                            // points; a null join rejects the candidate before the overlap test.
                            var joinedCurve = AlvoNo.Geometry.CurveUtils.ConnectToOneLineByMostDistantPoints(new List<Curve> { curveZ0, _curveToCompareZ0 });
                            if (joinedCurve == null)
                            {
                                return false;
                            }

                            var curveZ0Points = new List<Curve>() { curveZ0 }.GetPointsOfCurves();
                            if (_innerSupportCurves.Any(c => curveZ0Points.Any(p => c.IsOnCurve(p, 0.001)) || c.IsOnCurve(joinedCurve, 0.001)))
                            {
                                return false;
                            }
                        }

                        //Grid to wall clicking fail handle
                        if (curveZ0.IsOnCurve(_curveToCompareUnbound, 0.001))
                        {
                            // Points of the unflattened core line are projected, and all of them
                            // must land on the floor face given to the constructor; a candidate
                            // not on the first support's line is rejected below.
                            elementIsSupport = new List<Curve>() { curve }.GetPointsOfCurves().All(p =>this._floorFace.GetPointProjected(p) != null);
                        }
                        else
                        {
                            elementIsSupport = false;
                        }
                    }
                }
                catch
                { 
                }
            }

            return elementIsSupport;
        }

        private bool IsExcluded(Element element)
        {
            return this._excludedGuids.Contains(element.UniqueId);
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
}
