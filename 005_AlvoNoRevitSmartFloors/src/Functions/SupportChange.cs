using AlvoNo.ElementUtils;
using AlvoNo.ElementUtils.ExtensibleStorageUtils;
using AlvoNo.Geometry;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Utilities.Extensions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlvoNo.Revit.SmartFloors.Functions
{
    /// <summary>
    /// Puts one smart floor panel on a new base or end support: the panel's side on that support
    /// moves to the new support's face less the bearing (imposition), the panel is rebuilt as a
    /// new floor with its void spacing, and its smart floor record follows.
    /// </summary>
    public class SupportChange
    {
        private readonly UIApplication _uiApp;
        private readonly Document _document;
        private readonly SmartFloor _smartFloor;
        private readonly Floor _floor;
        private readonly Element _newSupport;

        public SupportChange(UIApplication uiApp, SmartFloor smartFloor, Floor floor, Element newSupport)
        {
            _uiApp = uiApp;
            _document = uiApp.ActiveUIDocument.Document;
            _smartFloor = smartFloor;
            _floor = floor;
            _newSupport = newSupport;
        }

        /// <summary>
        /// Changes the "base" or "end" support; with "" the one whose line lies nearer the new
        /// support. Voids hosted by the old panel are taken out of the list and placed again in the
        /// new one. Returns the panel's new record, or null when nothing was changed.
        /// </summary>
        public SmartFloor Modify(ref List<FamilyInstance> voids, string which)
        {
            Line newSupportLine = null;
            LayoutDistributionCalculations.GetLocationLineForSupport(_newSupport, ref newSupportLine);
            if (newSupportLine == null || _smartFloor?.floorGeneralInformation == null)
            {
                return null;
            }
            Line baseLine = SupportLine(_smartFloor.baseSupport?.baseSupportX1, _smartFloor.baseSupport?.baseSupportY1, _smartFloor.baseSupport?.baseSupportX2, _smartFloor.baseSupport?.baseSupportY2);
            Line endLine = SupportLine(_smartFloor.endSupport?.endSupportX1, _smartFloor.endSupport?.endSupportY1, _smartFloor.endSupport?.endSupportX2, _smartFloor.endSupport?.endSupportY2);
            if (string.IsNullOrEmpty(which))
            {
                XYZ newMiddle = PointUtils.GetPointWithZ(newSupportLine.GetLineMiddle(), 0);
                double toBase = baseLine == null ? double.MaxValue : ProjectionUtils.GetPointProjected(LineUtils.MakeLineUnbound(baseLine), newMiddle).DistanceTo(newMiddle);
                double toEnd = endLine == null ? double.MaxValue : ProjectionUtils.GetPointProjected(LineUtils.MakeLineUnbound(endLine), newMiddle).DistanceTo(newMiddle);
                which = toBase <= toEnd ? GlobalParameters.position_Begining : GlobalParameters.position_End;
            }
            bool isBase = which != GlobalParameters.position_End;
            Line oldSupportLine = isBase ? baseLine : endLine;
            double imposition = isBase ? _smartFloor.baseSupport?.baseSupportOffset ?? 0 : _smartFloor.endSupport?.endSupportOffset ?? 0;
            if (oldSupportLine == null)
            {
                return null;
            }

            List<XYZ> corners = FloorUtils.GetFloorBoundaryCurves(_floor).Select(c => c.GetEndPoint(0)).ToList();
            if (corners.Count < 3)
            {
                return null;
            }
            List<XYZ> oldCorners = corners.ToList();
            double elevation = corners[0].Z;
            XYZ centre = new XYZ(corners.Average(p => p.X), corners.Average(p => p.Y), elevation);

            // The side on the old support: the boundary edge most nearly along it and nearest to it.
            XYZ oldDirection = oldSupportLine.Direction;
            int side = Enumerable.Range(0, corners.Count)
                .Where(i => Math.Abs(PointUtils.GetPointWithZ(corners[(i + 1) % corners.Count] - corners[i], 0).Normalize().CrossProduct(oldDirection).GetLength()) < 0.0001)
                .OrderBy(i => ProjectionUtils.GetPointProjected(LineUtils.MakeLineUnbound(oldSupportLine), PointUtils.GetPointWithZ(corners[i], 0)).DistanceTo(PointUtils.GetPointWithZ(corners[i], 0)))
                .DefaultIfEmpty(-1).First();
            if (side < 0)
            {
                return null;
            }

            // The new side: the new support's line moved to its face towards the panel, less the bearing.
            Line flatSupportLine = Line.CreateBound(PointUtils.GetPointWithZ(newSupportLine.GetEndPoint(0), 0), PointUtils.GetPointWithZ(newSupportLine.GetEndPoint(1), 0));
            XYZ foot = ProjectionUtils.GetPointProjected(LineUtils.MakeLineUnbound(flatSupportLine), PointUtils.GetPointWithZ(centre, 0));
            XYZ moveVector = (PointUtils.GetPointWithZ(centre, 0) - foot).Normalize();
            Autodesk.Revit.ApplicationServices.Application applicationServices = _uiApp.Application;
            Line newSide = null;
            LayoutDistributionCalculations.GetMovedLineForSupportElement(moveVector, _newSupport, imposition, _document.Application.Create, flatSupportLine, ref applicationServices, ref newSide);
            if (newSide == null)
            {
                return null;
            }
            Line newSideUnbound = LineUtils.MakeLineUnbound(newSide);

            int n = corners.Count;
            int before = (side + n - 1) % n;
            int after = (side + 2) % n;
            XYZ first = IntersectionUtils.GetLinesIntersectionPoint(LineUtils.MakeLineUnbound(Line.CreateBound(PointUtils.GetPointWithZ(corners[before], 0), PointUtils.GetPointWithZ(corners[side], 0))), newSideUnbound);
            XYZ second = IntersectionUtils.GetLinesIntersectionPoint(LineUtils.MakeLineUnbound(Line.CreateBound(PointUtils.GetPointWithZ(corners[after], 0), PointUtils.GetPointWithZ(corners[(side + 1) % n], 0))), newSideUnbound);
            if (first == null || second == null)
            {
                return null;
            }
            corners[side] = new XYZ(first.X, first.Y, elevation);
            corners[(side + 1) % n] = new XYZ(second.X, second.Y, elevation);

            // The old panel's void spacing goes with it; its type is placed again in the new panel.
            FamilyInstance oldVoid = VoidSpacingExtractor.FindAppropriateVoidInstanceForFloor(ref voids, _floor);
            FamilySymbol voidSymbol = oldVoid?.Symbol;
            XYZ voidDirection = oldVoid?.HandOrientation;
            XYZ voidPosition = (oldVoid?.Location as LocationPoint)?.Point;
            if (voidPosition != null)
            {
                // A void at a corner of the moved side moves with that corner.
                int corner = Enumerable.Range(0, n).OrderBy(i => PointUtils.GetPointWithZ(oldCorners[i], 0).DistanceTo(PointUtils.GetPointWithZ(voidPosition, 0))).First();
                if (PointUtils.GetPointWithZ(oldCorners[corner], 0).DistanceTo(PointUtils.GetPointWithZ(voidPosition, 0)) < 1e-6 && (corner == side || corner == (side + 1) % n))
                {
                    voidPosition = corners[corner];
                }
            }
            if (oldVoid != null)
            {
                _document.DeleteElement(oldVoid.Id);
            }

            Floor newFloor = RebuildFloor(corners);

            SmartFloor smartFloor = _smartFloor;
            smartFloor.floorGeneralInformation.smartFloorId = newFloor.Id.IntOrLong();
            Line sideAlongSpan = Line.CreateBound(corners[(side + n - 1) % n], corners[side]);
            smartFloor.floorGeneralInformation.floorLength = SpanLength(corners, newSide.Direction);
            if (isBase)
            {
                smartFloor.baseSupport = new BaseSupport(_newSupport.Id.IntOrLong(), imposition, _newSupport.Category?.Name, _newSupport.Name)
                {
                    baseSupportX1 = newSupportLine.GetEndPoint(0).X, baseSupportY1 = newSupportLine.GetEndPoint(0).Y, baseSupportZ1 = newSupportLine.GetEndPoint(0).Z,
                    baseSupportX2 = newSupportLine.GetEndPoint(1).X, baseSupportY2 = newSupportLine.GetEndPoint(1).Y, baseSupportZ2 = newSupportLine.GetEndPoint(1).Z,
                };
            }
            else
            {
                smartFloor.endSupport = new EndSupport(_newSupport.Id.IntOrLong(), imposition, _newSupport.Category?.Name, _newSupport.Name)
                {
                    endSupportX1 = newSupportLine.GetEndPoint(0).X, endSupportY1 = newSupportLine.GetEndPoint(0).Y, endSupportZ1 = newSupportLine.GetEndPoint(0).Z,
                    endSupportX2 = newSupportLine.GetEndPoint(1).X, endSupportY2 = newSupportLine.GetEndPoint(1).Y, endSupportZ2 = newSupportLine.GetEndPoint(1).Z,
                };
            }

            SpanDirectionManager.SetSpanDirection(newFloor, sideAlongSpan, _document);
            if (voidSymbol != null && voidPosition != null)
            {
                new InsertVoidSpacing(_document).InsertVoidSpaceForModifiedFloor(voidPosition, voidDirection, newFloor, smartFloor.floorGeneralInformation.floorLength, voidSymbol);
            }
            GeneralSmartFloorFuctions.GetSharedParameterFromElementByName(newFloor, smartFloor.floorGeneralInformation.lengthParameterName)?.SetParameterValue(smartFloor.floorGeneralInformation.floorLength);
            newFloor.SetStringSchemaEntity(smartFloor.SerializeXml(), GlobalParameters.SchemaName, GlobalParameters.SchemaGuid, GlobalParameters.SchemaField);
            _document.DeleteElement(_floor.Id);
            return smartFloor;
        }

        /// <summary>
        /// A new floor of the old one's type, level and offset on the corners, carrying the old
        /// one's parameter values.
        /// </summary>
        private Floor RebuildFloor(List<XYZ> corners)
        {
            var curves = new List<Curve>();
            for (int i = 0; i < corners.Count; i++)
            {
                curves.Add(Line.CreateBound(corners[i], corners[(i + 1) % corners.Count]));
            }
            Floor newFloor = Floor.Create(_document, new List<CurveLoop> { CurveLoop.Create(curves) }, _floor.GetTypeId(), _floor.LevelId);
            foreach (Parameter parameter in _floor.GetOrderedParameters())
            {
                Parameter target = parameter.IsShared ? newFloor.get_Parameter(parameter.GUID) : newFloor.LookupParameter(parameter.Definition.Name);
                if (target == null || target.IsReadOnly || !parameter.HasValue)
                {
                    continue;
                }
                switch (parameter.StorageType)
                {
                    case StorageType.Double: target.Set(parameter.AsDouble()); break;
                    case StorageType.Integer: target.Set(parameter.AsInteger()); break;
                    case StorageType.String: target.Set(parameter.AsString()); break;
                    case StorageType.ElementId: target.Set(parameter.AsElementId()); break;
                }
            }
            return newFloor;
        }

        /// <summary>
        /// How far the panel reaches across its supports (perpendicular to them, in plan).
        /// </summary>
        private static double SpanLength(List<XYZ> corners, XYZ supportDirection)
        {
            XYZ across = XYZ.BasisZ.CrossProduct(PointUtils.GetPointWithZ(supportDirection, 0)).Normalize();
            var extents = corners.Select(c => PointUtils.GetPointWithZ(c, 0).DotProduct(across)).ToList();
            return extents.Max() - extents.Min();
        }

        private static Line SupportLine(double? x1, double? y1, double? x2, double? y2)
        {
            if (x1 == null || y1 == null || x2 == null || y2 == null)
            {
                return null;
            }
            XYZ start = new XYZ(x1.Value, y1.Value, 0);
            XYZ end = new XYZ(x2.Value, y2.Value, 0);
            return start.IsAlmostEqualTo(end) ? null : Line.CreateBound(start, end);
        }
    }
}
