/*
 * Selection filter for picking the inner supports of a floor. A wall, beam or grid that passes the
 * SupportSelectionUtils checks and is not excluded is accepted when no point of its flattened core
 * center line lies on an existing support curve, and all points of that line project onto at least
 * one floor face. Existing support curves are flattened to Z = 0 once in the constructor, and each
 * AllowElement call compares the candidate against them.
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
    public class InnerSupportSelectionFilter : ISelectionFilter
    {
        private IList<String> _excludedGuids;
        private IEnumerable<Autodesk.Revit.DB.Face> _floorFaces;
        /// <summary>
        /// Null when no existing curves were passed, which turns the overlap check off.
        /// </summary>
        private List<Curve> _innerSupportCurves;
        public InnerSupportSelectionFilter(IList<String> excludedGuids, IEnumerable<Autodesk.Revit.DB.Face> floorFaces,List<Curve> innerSupportCurves)
        {
            if (excludedGuids == null)
            {
                throw new ArgumentNullException(nameof(excludedGuids));
            }

            if (floorFaces == null)
            {
                throw new ArgumentNullException("Floor faces cannot be null");
            }

            if(!innerSupportCurves.IsNullOrEmptyIList())
            {
                _innerSupportCurves = new List<Curve>();
                innerSupportCurves.ForEach(c => { _innerSupportCurves.Add(c.GetHorizontalLineZ0()); });
            }

            this._excludedGuids = excludedGuids;
            this._floorFaces = floorFaces;
        }

        public bool AllowElement(Element element)
        {
            bool elementIsSupport = (SupportSelectionUtils.IsValidInnerSupportWall(element) || SupportSelectionUtils.IsValidBeam(element) || SupportSelectionUtils.IsValidGrid(element)) && !IsExcluded(element);
            if (elementIsSupport)
            {
                var curve = SupportInfo.ExtractCoreCenterLine(element);
                // A candidate without a core center line keeps the value from the type and
                // exclusion checks.
                if (curve != null)
                {
                    if (!_innerSupportCurves.IsNullOrEmptyIList())
                    {
                        var curveZ0 = curve.Clone().GetHorizontalLineZ0();
                        var curveZ0Points =new List<Curve>() { curveZ0 }.GetPointsOfCurves();
                        if(_innerSupportCurves.Any(c => curveZ0Points.Any(p => c.IsOnCurve(p, 0.001))))
                        {
                            return false;
                        }
                    }

                    var points = new List<Curve>() { curve }.GetPointsOfCurves();
                    // Points of the original curve, not the flattened one, are projected, and all
                    // of them must land on one face. A support whose points are covered only by
                    // different faces together is rejected.
                    elementIsSupport = _floorFaces.Any(ff => points.All(p => ff.GetPointProjected(p) != null));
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
