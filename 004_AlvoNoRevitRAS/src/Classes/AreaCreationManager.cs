/*
 * Turns room boundary data into Revit area boundary lines and, optionally, areas.
 * HellperClass.GetRoomsWalls fills a DataSet whose "Walls" table holds one row per boundary
 * segment, with the room, segment curve, optional wall, stored line coordinates, an optional
 * "Vector" and an "agaId". Each row is offset by ProceedAreaLine or ProceedAreaArc according to
 * the wall's function and the rule settings, then collected in an AgaRoomsLines instance. That
 * instance closes the curves, which are then drawn in the active view and optionally filled with
 * areas. The static uiApp must be assigned before any method runs, because every step reads the
 * active document and view from it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ac.Mui;

using AlvoNo.Geometry;
using AlvoNo.Utilities;
using AlvoNo.ElementUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using AlvoNo.ProgressBar;
using AlvoNo.Revit.RAS;

using AlvoNo.Revit.RAS.Classes.Area;
using static AlvoNo.Revit.UnitUtilities.UnitsToApiConversionExtensionMethods;
using RuleParameterSet = AlvoNo.Revit.RAS.Classes.Area.RuleParameterSet;


namespace AlvoNo.Revit.RAS.Classes
{
    /// <summary>
    /// Stateless apart from the shared static uiApp; each call builds its own DataSet and
    /// AgaRoomsLines, so calls do not affect one another.
    /// </summary>
    public class AreaCreationManager
    {
        /// <summary>
        /// Shared by all instances and by the static helpers' callers; unit conversion, the active
        /// view and the level check all go through its ActiveUIDocument.
        /// </summary>
        public static UIApplication uiApp;

        /// <summary>
        /// Reads rule values from parameterSet by built-in parameter id, offsets every boundary
        /// segment, closes and draws the result, then adds areas when needCreateAreas is true. Each
        /// area created is also inserted into InsertedElementSet when one is given.
        /// </summary>
        public void CreateAreas(List<Room> roomList,RuleParameterSet parameterSet, ElementSet InsertedElementSet = null, bool needCreateAreas = true)
        {

            // roomList is passed by reference, so after this call it may hold a different list;
            // the family-instance lookups below use that list. A null DataSet ends the method
            // before anything is drawn.
            DataSet ds = HellperClass.GetRoomsWalls(uiApp, ref roomList);

            if (ds == null)
                return;
            // Converts a length in the document's display units to internal API units, using the
            // active document's unit settings at the time of each call.
            Func<double,double> DUToApi = doubleValue => doubleValue.Document_Length_DUT_ToApi(uiApp.ActiveUIDocument.Document);

            // The offset is in document units; it only decides whether hosted-object data is
            // gathered, and its converted value is later passed to CloseLines.
            double offset = parameterSet.GetValueDouble((BuiltInParameter)(-1001301));
            // Stays 0 when the offset is 0.1 or less, so CloseLines then receives a zero offset.
            double offsetDeltaValue = 0;
            DataTable wallsTable = ds.Tables["Walls"];

            // With an offset of 0.05 this whole block is skipped and the Doors, Windows,
            // GenericModels and HostedObjects tables are left as GetRoomsWalls built them.
            if (offset > 0.1)
            {
                offsetDeltaValue = DUToApi(offset);


                DataTable doorsTable = ds.Tables["Doors"];
                DataTable windowsTable = ds.Tables["Windows"];
                DataTable genericModelsTable = ds.Tables["GenericModels"];

                // Each call fills the matching table with instances of one category that relate to
                // the rooms in roomList.
                HellperClass.GetFamilyInstances(roomList, uiApp, BuiltInCategory.OST_Doors, doorsTable);
                HellperClass.GetFamilyInstances(roomList, uiApp, BuiltInCategory.OST_Windows, windowsTable);
                HellperClass.GetFamilyInstances(roomList, uiApp, BuiltInCategory.OST_GenericModel, genericModelsTable);

                // ds.Tables["Windows"] returns the same table object as windowsTable, so
                // curtain-wall data ends up in the same table as the windows.
                DataTable gwindowsTable = ds.Tables["Windows"];
                HellperClass.GetCurtainWalls(uiApp, gwindowsTable);

                // Takes the DataSet by reference, so ds may refer to a different DataSet after
                // this call.
                HellperClass.SetNotHostedHolesData(uiApp, ref ds);

                // Only rows that pair a Wall with a straight segment and a Room get hosted-object
                // distances; arc segments and rows without a wall are skipped here.
                foreach (DataRow dr in wallsTable.Rows)
                {
                    if (!((dr["WallElement"] is Wall) && (dr["BoundarySegmentCurve"] is Line) &&
                       (dr["RoomElement"] is Room)))
                        continue;

                    // Runs once for each of the three categories, and all three write into the
                    // same HostedObjects table for this row's agaId.
                    HellperClass.SetDistance2HostedObject(uiApp, ds.Tables["HostedObjects"], ds.Tables["Doors"], dr["BoundarySegmentCurve"] as Line,
                        dr["WallElement"] as Wall, dr["RoomElement"] as Room, (int)dr["agaId"]);
                    HellperClass.SetDistance2HostedObject(uiApp, ds.Tables["HostedObjects"], ds.Tables["Windows"], dr["BoundarySegmentCurve"] as Line,
                        dr["WallElement"] as Wall, dr["RoomElement"] as Room, (int)dr["agaId"]);
                    HellperClass.SetDistance2HostedObject(uiApp, ds.Tables["HostedObjects"], ds.Tables["GenericModels"], dr["BoundarySegmentCurve"] as Line,
                        dr["WallElement"] as Wall, dr["RoomElement"] as Room, (int)dr["agaId"]);


                }
            }

            bool InteriorWallCenterline;
            // When true, interior walls are handled in centerline mode, and segments with a stored
            // Vector but no wall are left out entirely.
            InteriorWallCenterline = parameterSet.GetValueBoolean((BuiltInParameter)(-1006434));

            // Thickness and placement come from the rule set. externalWall is matched against
            // "EF", "WC" and "IF" further down.
            double externalWallthickness = parameterSet.GetValueDouble((BuiltInParameter)(-1012403));
            string externalWall = parameterSet.GetValueString((BuiltInParameter)(-1001122));
            double externalWallthicknessApi = DUToApi(externalWallthickness);
            // Half the converted thickness. For example, a thickness that converts to 1.0 ft gives
            // halfShiftApi 0.5 ft, which becomes the delta used for shifts.
            double halfShiftApi = externalWallthicknessApi/2;
            
            AgaRoomsLines oRoomsLines = new AgaRoomsLines(uiApp);
            // The counter is sized to the full row count; ProgressNext is called before any skip,
            // so every row advances it exactly once.
            Progress.ProgressInit(wallsTable.Rows.Count);
            Progress.SetStatus(Localization.GetString("messageReadingData"));
            foreach (DataRow dr in wallsTable.Rows)
            {
                // Any exception while processing a row abandons only that row; the remaining rows
                // still run.
                try
                {
                    Progress.ProgressNext();

                    Room room = dr["RoomElement"] as Room;
                    // Rooms whose area is below 0.001 contribute no segments.
                    if (Math.Abs(room.Area) < 0.001)
                        continue;
                    Wall wall = null;
                    // The cell may hold DBNull or an element that is not a Wall; in both cases
                    // wall stays null.
                    if (!(dr["WallElement"] is DBNull))
                    {
                        Element revitElement = dr["WallElement"] as Element;
                        if (revitElement is Wall)
                            wall = revitElement as Wall;
                    }
                    Curve crv = dr["BoundarySegmentCurve"] as Curve;

                    // Straight segments and arcs are offset; any other curve type is added
                    // unchanged together with its wall.
                    if (crv is Line)
                    {
                        AlvoNo.Geometry.LineUtils.NewLineBound(
                            new XYZ((double)dr["LineStartX"], (double)dr["LineStartY"], (double)dr["LineStartZ"]),
                            new XYZ((double)dr["LineEndX"], (double)dr["LineEndY"], (double)dr["LineEndZ"]));

                        // Segments without a wall use the four-argument overload with halfShiftApi
                        // as the shift. Wall segments get both the full thickness (the width
                        // limit) and the half thickness (the shift).
                        if (wall == null)
                            ProceedAreaLine(dr, oRoomsLines, halfShiftApi, InteriorWallCenterline);
                        else
                            ProceedAreaLine(dr, oRoomsLines, externalWallthicknessApi, halfShiftApi, externalWall,
                                InteriorWallCenterline);
                    }
                    else if (crv is Arc)
                    {
                        ProceedAreaArc(dr, oRoomsLines, externalWallthicknessApi, halfShiftApi, externalWall, InteriorWallCenterline);
                    }
                    else
                    {
                        oRoomsLines.Add(room, crv, wall, (int)dr["agaId"]);
                    }
                }
                catch (Exception) { }
            }
            
            // Switches the progress display to an indeterminate mode while the boundaries are
            // closed and drawn.
            Progress.ProgressMargue();
            // CloseLines receives the converted offset and the DataSet with the hosted-object
            // tables. It returns the curves that are then drawn.
            List<Curve> linesList = oRoomsLines.CloseLines(offsetDeltaValue, ref ds);

            // Draws into the active view, which must be a ViewPlan for the boundary lines to be
            // placed; curves that fail to draw are skipped.
            DrawAreaBoundaryCurves(uiApp, linesList, uiApp.ActiveUIDocument.Document.ActiveView);

            // When false, only the boundary lines are drawn and no areas are created.
            if (needCreateAreas)
            {
                List<Autodesk.Revit.DB.Area> _areaList = oRoomsLines.AddAreas();

                // Lets the caller collect every created area, for example to track what was
                // inserted.
                if (InsertedElementSet != null)
                {
                    foreach (Autodesk.Revit.DB.Area area in _areaList)
                    {
                        InsertedElementSet.Insert(area);

                    }
                }
            }

        }

        /// <summary>
        /// Same flow as CreateAreas, but reads the rule values by name and fixes two settings:
        /// centerline mode is off and exterior placement is "EF". The optional parameters come in
        /// the opposite order from CreateAreas.
        /// </summary>
        internal void CreateAreas_new(List<Room> roomList, RuleParameterSet parameterSet, bool needCreateAreas = true,
            ElementSet InsertedElementSet = null)
        {

            // roomList is passed by reference and may be replaced; a null DataSet ends the call
            // with nothing drawn.
            DataSet ds = HellperClass.GetRoomsWalls(uiApp, ref roomList);

            if (ds == null)
                return;

            // Read by the name "Offset" rather than by built-in parameter id; the value is in
            // document units and, as above, must exceed 0.1 to enable hosted-object gathering.
            double offset = parameterSet.GetValueDouble("Offset");

            double offsetDeltaValue = 0;
            Func<double, double> DUToApi = (doubleValue) => doubleValue.Document_Length_DUT_ToApi(uiApp.ActiveUIDocument.Document);

            DataTable wallsTable = ds.Tables["Walls"];

            if (offset > 0.1)
            {
                offsetDeltaValue = DUToApi(offset);

                var doorsTable = ds.Tables["Doors"];
                var windowsTable = ds.Tables["Windows"];
                var genericModelsTable = ds.Tables["GenericModels"];

                HellperClass.GetFamilyInstances(roomList, uiApp, BuiltInCategory.OST_Doors, doorsTable);
                HellperClass.GetFamilyInstances(roomList, uiApp, BuiltInCategory.OST_Windows, windowsTable);
                HellperClass.GetFamilyInstances(roomList, uiApp, BuiltInCategory.OST_GenericModel, genericModelsTable);

                DataTable gwindowsTable = ds.Tables["Windows"];
                HellperClass.GetCurtainWalls(uiApp, gwindowsTable);

                HellperClass.SetNotHostedHolesData(uiApp, ref ds);

                // Only rows that pair a Wall, a straight segment and a Room are measured; all
                // results go into HostedObjects under the row's agaId.
                foreach (DataRow dr in wallsTable.Rows)
                {
                    if (!((dr["WallElement"] is Wall) && (dr["BoundarySegmentCurve"] is Line) &&
                       (dr["RoomElement"] is Room)))
                        continue;

                    HellperClass.SetDistance2HostedObject(uiApp, ds.Tables["HostedObjects"], ds.Tables["Doors"],
                        dr["BoundarySegmentCurve"] as Line,
                        dr["WallElement"] as Wall, dr["RoomElement"] as Room, (int)dr["agaId"]);
                    HellperClass.SetDistance2HostedObject(uiApp, ds.Tables["HostedObjects"], ds.Tables["Windows"],
                        dr["BoundarySegmentCurve"] as Line,
                        dr["WallElement"] as Wall, dr["RoomElement"] as Room, (int)dr["agaId"]);
                    HellperClass.SetDistance2HostedObject(uiApp, ds.Tables["HostedObjects"], ds.Tables["GenericModels"],
                        dr["BoundarySegmentCurve"] as Line,
                        dr["WallElement"] as Wall, dr["RoomElement"] as Room, (int)dr["agaId"]);


                }
            }

            // Fixed off here, so the Vector-only rows are always shifted rather than dropped, and
            // interior walls are never handled in centerline mode.
            var InteriorWallCenterline = false;
            var elevation = parameterSet.GetValueDouble("Elevation");

            // Exterior walls are always moved by a full wall width away from the room in this
            // variant.
            string externalWall = "EF";

            // The "Elevation" value, converted from document units, serves as the thickness limit
            // for walls; half of it is the shift distance.
            var externalWallthicknessApi = DUToApi(elevation);
            double halfShiftApi = externalWallthicknessApi / 2;

            AgaRoomsLines oRoomsLines = new AgaRoomsLines(uiApp);
            Progress.ProgressInit(wallsTable.Rows.Count);
            // Uses a different status text key than CreateAreas; the per-row logic below is the
            // same.
            Progress.SetStatus(Localization.GetString("messageProceedingData"));
            foreach (DataRow dr in wallsTable.Rows)
            {
                // An exception in one row only drops that row.
                try
                {
                    Progress.ProgressNext();

                    var room = dr["RoomElement"] as Room;

                    if (Math.Abs(room.Area) < 0.001)
                        continue;
                    Wall wall = null;
                    if (!(dr["WallElement"] is DBNull))
                    {
                        Element revitElement = dr["WallElement"] as Element;
                        if (revitElement is Wall)
                            wall = revitElement as Wall;
                    }

                    var crv = dr["BoundarySegmentCurve"] as Curve;

                    if (crv is Line)
                    {
                        AlvoNo.Geometry.LineUtils.NewLineBound(
                            new XYZ((double)dr["LineStartX"], (double)dr["LineStartY"], (double)dr["LineStartZ"]),
                            new XYZ((double)dr["LineEndX"], (double)dr["LineEndY"], (double)dr["LineEndZ"]));

                        if (wall == null)
                            ProceedAreaLine(dr, oRoomsLines, halfShiftApi, InteriorWallCenterline);
                        else
                            ProceedAreaLine(dr, oRoomsLines, externalWallthicknessApi, halfShiftApi, externalWall,
                                InteriorWallCenterline);
                    }
                    else if (crv is Arc)
                    {
                        ProceedAreaArc(dr, oRoomsLines, externalWallthicknessApi, halfShiftApi, externalWall,
                            InteriorWallCenterline);
                    }
                    else
                    {
                        oRoomsLines.Add(room, crv, wall, (int)dr["agaId"]);
                    }
                }
                catch (Exception) { }
            }

            Progress.ProgressMargue();

            // The converted offset is 0 unless "Offset" exceeded 0.1.
            List<Curve> linesList = oRoomsLines.CloseLines(offsetDeltaValue, ref ds);
            
            DrawAreaBoundaryCurves(uiApp, linesList, uiApp.ActiveUIDocument.Document.ActiveView);

            // Area creation and the optional collection of the new areas work as in CreateAreas.
            if (needCreateAreas)
            {
                List<Autodesk.Revit.DB.Area> _areaList = oRoomsLines.AddAreas();
                if (InsertedElementSet != null)
                {
                    foreach (Autodesk.Revit.DB.Area area in _areaList)
                    {
                        InsertedElementSet.Insert(area);

                    }
                }
            }

        }

        /// <summary>
        /// Handles a straight segment with no wall. The line is rebuilt from the stored
        /// LineStart/LineEnd columns rather than from the segment curve. With a stored Vector it is
        /// shifted by delta along that vector, or dropped in centerline mode. Example:
        /// (0,0,0)-(10,0,0) with Vector (0,1,0) and delta 0.5 becomes (0,0.5,0)-(10,0.5,0).
        /// </summary>
        private void ProceedAreaLine(System.Data.DataRow dr, AgaRoomsLines oRoomsLines,  double delta,
            bool interiorWallCenterline)
        {
            Room oRoom = dr["RoomElement"] as Room;
            Line oLine = AlvoNo.Geometry.LineUtils.NewLineBound(new XYZ((double)dr["LineStartX"], (double)dr["LineStartY"], (double)dr["LineStartZ"]), new XYZ((double)dr["LineEndX"], (double)dr["LineEndY"], (double)dr["LineEndZ"]));
            // A copy of the stored line, used unchanged when the row has no Vector.
            Line oLineR = AlvoNo.Geometry.LineUtils.NewLineBound(oLine.GetEndPoint(0), oLine.GetEndPoint(1));

            if (!(dr["Vector"] is DBNull))
            {
                // In centerline mode such a segment is not added at all, so it contributes no
                // boundary.
                if (interiorWallCenterline)
                    return;
                XYZ wallVector = dr["Vector"] as XYZ;
                oLineR = AlvoNo.Geometry.LineUtils.NewLineBound(oLine.GetEndPoint(0) + wallVector * delta, oLine.GetEndPoint(1) + wallVector * delta);
            }
            // Added with a null wall, so AgaRoomsLines does not associate this segment with any
            // wall.
            oRoomsLines.Add(oRoom, oLineR, null, (int)dr["agaId"]);
        }

        /// <summary>
        /// Handles a straight segment bounded by a wall. maxWallWidth is the full rule thickness
        /// and delta is half of it. The wall type's function picks the branch, and a second room
        /// probe may move an interior line further before it is added.
        /// </summary>
        void ProceedAreaLine(System.Data.DataRow dr, AgaRoomsLines oRoomsLines,
            double maxWallWidth, double delta, string externalWall, bool interiorWallCenterline)
        {
            Wall oWall = dr["WallElement"] as Wall;//wall element
            Room oRoom = dr["RoomElement"] as Room;
            Line oLine = AlvoNo.Geometry.LineUtils.NewLineBound(new XYZ((double)dr["LineStartX"], (double)dr["LineStartY"], (double)dr["LineStartZ"]), new XYZ((double)dr["LineEndX"], (double)dr["LineEndY"], (double)dr["LineEndZ"]));
            Line oLineR;


            // Same handling as the no-wall overload: shift along a stored Vector or keep the line,
            // except that centerline mode drops the segment.
            if (oWall == null)
            {
                oLineR = AlvoNo.Geometry.LineUtils.NewLineBound(oLine.GetEndPoint(0), oLine.GetEndPoint(1));

                if (!(dr["Vector"] is DBNull))
                {
                    if (interiorWallCenterline)
                        return;
                    XYZ wallVector = dr["Vector"] as XYZ;
                    oLineR = AlvoNo.Geometry.LineUtils.NewLineBound(oLine.GetEndPoint(0) + wallVector * delta, oLine.GetEndPoint(1) + wallVector * delta);
                }
                oRoomsLines.Add(oRoom, oLineR, oWall, (int)dr["agaId"]);
                return;
            }

            // FUNCTION_PARAM of the wall type selects the branch: 0 is handled as interior and 1
            // as exterior. Any other value (foundation, retaining, soffit, core-shaft) keeps the
            // boundary segment where it is.
            int intArea = (int)AlvoNo.ElementUtils.ParameterUtilsAc.GetParameterValue(oWall.WallType, BuiltInParameter.FUNCTION_PARAM);
            Line oLine2 = oLine;
            // The shift direction defaults to the wall's orientation and is replaced by the stored
            // Vector when the row has one.
            XYZ wallVector2 = oWall.Orientation.Normalize();
            if (!(dr["Vector"] is DBNull))
            {
                wallVector2 = dr["Vector"] as XYZ;

            }

            XYZ midPoint = oLine.GetMiddlePointOfCurve();
            // The probe lies just under one wall width from the segment's midpoint. With width
            // 1.0, midpoint (5,0,0) and direction (0,1,0), the probe is (5,0.999,0).
            XYZ oMidPointFromRoom = midPoint + wallVector2 * (oWall.Width - 0.001);
            switch ((int)intArea)
            {
                case 0: // Interior
                    // If the probe is not in the room, the direction is reversed, so that from
                    // here on wallVector2 points from the wall toward the room.
                    if (!oRoom.IsPointInRoom(oMidPointFromRoom))
                    {
                        wallVector2 = wallVector2 * (-1);
                        oMidPointFromRoom = midPoint + wallVector2 * (oWall.Width);
                        oRoom.IsPointInRoom(oMidPointFromRoom);
                    }//End of if inverse
                    if (!interiorWallCenterline)
                    {
                        // Walls thicker than the limit (plus a 0.001 tolerance) move by delta,
                        // half the limit, instead of half their own width. With a limit of 1.0 and
                        // a 1.5 wall, the line moves 0.5 into the wall instead of 0.75.
                        if (oWall.Width > maxWallWidth + 0.001)
                        {
                            XYZ p1 = oLine.GetEndPoint(0) + wallVector2 * delta * -1;
                            XYZ p2 = oLine.GetEndPoint(1) + wallVector2 * delta * -1;

                            oLine2 = AlvoNo.Geometry.LineUtils.NewLineBound(p1, p2);
                        }
                        else
                            oLine2 = gotoWallCenterline(oWall, oLine, oLine2, wallVector2);
                    }
                    else
                        oLine2 = gotoWallCenterline(oWall, oLine, oLine2, wallVector2);


                    break;
                case 1: // Exterior
                    // The probe was computed with the unreversed direction. In both branches
                    // below, the sign choice therefore moves the line away from the room, into the
                    // wall.
                    wallVector2 = wallVector2 * (-1);
                    bool blnInsideRoom = oRoom.IsPointInRoom(oMidPointFromRoom);
                    XYZ p1_ = null;
                    XYZ p2_ = null;
                    // "EF" moves the line a full wall width away from the room, "WC" moves it half
                    // a width, and "IF" keeps it on the room-side face. For any other string, p1_
                    // and p2_ stay null.
                    switch (externalWall)
                    {
                        case "EF":
                            if (blnInsideRoom)
                            {
                                p1_ = oLine.GetEndPoint(0) + wallVector2 * oWall.Width;
                                p2_ = oLine.GetEndPoint(1) + wallVector2 * oWall.Width;
                            }
                            else
                            {
                                p1_ = oLine.GetEndPoint(0) + wallVector2 * oWall.Width * (-1);
                                p2_ = oLine.GetEndPoint(1) + wallVector2 * oWall.Width * (-1);
                            }
                            break;
                        case "WC":
                            if (blnInsideRoom)
                            {
                                p1_ = oLine.GetEndPoint(0) + wallVector2 * oWall.Width / 2;
                                p2_ = oLine.GetEndPoint(1) + wallVector2 * oWall.Width / 2;
                            }
                            else
                            {
                                p1_ = oLine.GetEndPoint(0) + wallVector2 * oWall.Width / 2 * (-1);
                                p2_ = oLine.GetEndPoint(1) + wallVector2 * oWall.Width / 2 * (-1);
                            }
                            break;
                        case "IF":
                            if (blnInsideRoom)
                            {
                                p1_ = oLine.GetEndPoint(0);
                                p2_ = oLine.GetEndPoint(1);
                            }
                            else
                            {
                                p1_ = oLine.GetEndPoint(0);
                                p2_ = oLine.GetEndPoint(1);
                            }
                            break;
                    }


                    oLine2 = AlvoNo.Geometry.LineUtils.NewLineBound(p1_, p2_);

                    break;
            }
            // The midpoint of the shifted line is the starting point for the second probe below.
            XYZ oMidPointFromWallCenterline = oLine2.GetMiddlePointOfCurve();



            // The second pass applies only to interior walls whose shifted line still lies in the
            // room, and only when a width limit is set or centerline mode is on. If that pass's
            // own probe fails, the segment is not added.
            if (intArea == 0//interior
                && oRoom.IsPointInRoom(oMidPointFromWallCenterline)

                && (Math.Abs(maxWallWidth) > 0.001

                || interiorWallCenterline)
                )
            {
                if (interiorWallCenterline)
                {
                    // Probes one and a half wall widths plus 0.001 beyond the shifted line. With
                    // width 0.5, the probe is 0.751 from the line's midpoint toward the room.
                    XYZ oMidPointFromRoomFromWall = oMidPointFromWallCenterline
                        + (wallVector2 * (oWall.Width + oWall.Width / 2 + 0.001));
                    if (oRoom.IsPointInRoom(oMidPointFromRoomFromWall) && intArea == 0)
                    {
                        Line clonedLine = oLine2.Clone() as Line;
                        XYZ p1 = clonedLine.GetEndPoint(0) + wallVector2 * oWall.Width;
                        XYZ p2 = clonedLine.GetEndPoint(1) + wallVector2 * oWall.Width;
                        // Moves the line one full wall width toward the room before adding it and
                        // returning.
                        oLine2 = AlvoNo.Geometry.LineUtils.NewLineBound(p1, p2);
                        oRoomsLines.Add(oRoom, oLine2, oWall, (int)dr["agaId"]);
                        return;
                    }

                }
                else
                {
                    // Probes the wall width plus delta plus 0.001 toward the room. If that point
                    // is inside, the line moves 2·delta, or one wall width when the wall is within
                    // the limit.
                    XYZ oMidPointFromRoomFromWall = oMidPointFromWallCenterline + (wallVector2 * (oWall.Width + delta + 0.001));
                    if (oRoom.IsPointInRoom(oMidPointFromRoomFromWall) && intArea == 0)
                    {
                        Line clonedLine = oLine2.Clone() as Line;
                        XYZ p1 = clonedLine.GetEndPoint(0) + wallVector2 * (delta * 2);
                        XYZ p2 = clonedLine.GetEndPoint(1) + wallVector2 * (delta * 2);
                        if (oWall.Width <= maxWallWidth + 0.001)
                        {
                            p1 = clonedLine.GetEndPoint(0) + wallVector2 * oWall.Width;
                            p2 = clonedLine.GetEndPoint(1) + wallVector2 * oWall.Width;
                        }
                        oLine2 = AlvoNo.Geometry.LineUtils.NewLineBound(p1, p2);
                        oRoomsLines.Add(oRoom, oLine2, oWall, (int)dr["agaId"]);
                        return;
                    }

                }
            }
            else
            {
                // Exterior walls, walls of other functions, and interior lines that fail the first
                // test are added as they are.
                oRoomsLines.Add(oRoom, oLine2, oWall, (int)dr["agaId"]);
            }
        }

        /// <summary>
        /// The result depends only on oWall, oLine and the room-facing direction: both end points
        /// move half the wall width against that direction. For example, a width of 0.4 moves
        /// (0,0,0) with direction (0,1,0) to (0,-0.2,0).
        /// </summary>
        private static Line gotoWallCenterline(Wall oWall, Line oLine, Line oLineR, XYZ wallVector2Room)
        {
            XYZ p1 = oLine.GetEndPoint(0) + wallVector2Room * oWall.Width / 2 * (-1);
            XYZ p2 = oLine.GetEndPoint(1) + wallVector2Room * oWall.Width / 2 * (-1);
            oLineR = AlvoNo.Geometry.LineUtils.NewLineBound(p1, p2);
            return oLineR;
        }

        /// <summary>
        /// The arc counterpart of the wall overload of ProceedAreaLine. Every point moves along its
        /// own radial direction, so the result stays concentric with the original arc. Rows without
        /// a wall are added unchanged.
        /// </summary>
        void ProceedAreaArc(DataRow dr,
            AgaRoomsLines oRoomsLines, double maxWallWidth, double delta, 
            string externalWall, bool interiorWallCenterline)
        {
            Wall oWall = null;
            Room oRoom = dr["RoomElement"] as Room;
            var revitElement = dr["WallElement"] as Element;
            if (revitElement is Wall)
                oWall = revitElement as Wall;
            Arc oArc = dr["BoundarySegmentCurve"] as Arc;

            if (oWall == null)
            {
                oRoomsLines.Add(oRoom, oArc, oWall, (int)dr["agaId"]);
                return;
            }
            XYZ midPoint = oArc.GetMiddlePointOfCurve();

            int intArea = (int)AlvoNo.ElementUtils.ParameterUtilsAc.GetParameterValue(oWall.WallType, BuiltInParameter.FUNCTION_PARAM);
            XYZ center = oArc.Center;
            Arc oArc2 = oArc;
            // Defaults to the direction from the arc's midpoint toward its center, and is replaced
            // by the stored Vector when the row has one.
            XYZ wallVector2 = (center - midPoint).Normalize();
            if (!(dr["Vector"] is DBNull))
            {
                wallVector2 = dr["Vector"] as XYZ;
            }

            XYZ cont = midPoint + wallVector2 * (oWall.Width - 0.001);
            // -1 when the room lies on the probe side, so radial shifts go away from the center.
            // It becomes 1, and the direction flips, when the probe misses the room.
            double innerCoeficient = -1;
            if (!oRoom.IsPointInRoom(cont))
            {
                innerCoeficient = 1;
                wallVector2 = wallVector2 * (-1);
                cont = midPoint + wallVector2 * (oWall.Width);
                oRoom.IsPointInRoom(cont);
            }
            switch (intArea)
            {
                case 0: // Interior
                    if (!interiorWallCenterline)
                    {
                        if (oWall.Width > maxWallWidth + 0.001)
                        {
                            // Each end point and the midpoint move by delta along their own radial
                            // lines, and a new arc is built through the three points. With radius
                            // 10, delta 0.5 and coefficient -1, the arc grows to radius 10.5.
                            XYZ p1 = oArc.GetEndPoint(0) + (center - oArc.GetEndPoint(0)).Normalize() * delta * innerCoeficient;
                            XYZ p2 = oArc.GetEndPoint(1) + (center - oArc.GetEndPoint(1)).Normalize() * delta * innerCoeficient;
                            XYZ p3 = midPoint + (center - midPoint).Normalize() * delta * innerCoeficient;

                            oArc2 = AlvoNo.Geometry.CurveUtils.NewArc(p1, p2, p3);
                        }
                        else
                            oArc2 = gotoWallCenterline1(oWall, oArc, midPoint, center, oArc2, innerCoeficient);
                    }
                    else
                        oArc2 = gotoWallCenterline1(oWall, oArc, midPoint, center, oArc2, innerCoeficient);
                    

                    break;
                case 1: // Exterior

                    bool blnInsideRoom = oRoom.IsPointInRoom(cont);

                    XYZ c1_ = null;
                    XYZ c2_ = null;
                    XYZ c3_ = null;

                    switch (externalWall)
                    {
                        case "EF":
                            // Same placement choices as for lines, applied radially: "EF" moves by
                            // the full width, "WC" by half, and "IF" keeps the arc. The sign again
                            // comes from innerCoeficient.
                            c1_ = oArc.GetEndPoint(0) + (center - oArc.GetEndPoint(0)).Normalize() * oWall.Width * (innerCoeficient);
                            c2_ = oArc.GetEndPoint(1) + (center - oArc.GetEndPoint(1)).Normalize() * oWall.Width * (innerCoeficient);
                            c3_ = midPoint + (center - midPoint).Normalize() * oWall.Width * (innerCoeficient);
                            break;
                        case "WC":
                            c1_ = oArc.GetEndPoint(0) + (center - oArc.GetEndPoint(0)).Normalize() * oWall.Width / 2 * (innerCoeficient);
                            c2_ = oArc.GetEndPoint(1) + (center - oArc.GetEndPoint(1)).Normalize() * oWall.Width / 2 * (innerCoeficient);
                            c3_ = midPoint + (center - midPoint).Normalize() * oWall.Width / 2 * (innerCoeficient);

                            break;
                        case "IF":
                            c1_ = oArc.GetEndPoint(0);
                            c2_ = oArc.GetEndPoint(1);
                            c3_ = midPoint;

                            break;
                    }

                    oArc2 = AlvoNo.Geometry.CurveUtils.NewArc(c1_, c2_, c3_);


                    break;
            }

            // Same second probe as for straight interior segments; when it fails inside this
            // branch, the arc is not added.
            if (intArea == 0//interior
                && oRoom.IsPointInRoom(oArc2.GetMiddlePointOfCurve()) //точка середины по линии стены лежит в помещении

                && (Math.Abs(maxWallWidth) > 0.001
                || interiorWallCenterline))
            {
                if (interiorWallCenterline)
                {
                    // Probes one and a half widths plus 0.001 from the shifted arc's midpoint
                    // along wallVector2. When that point is in the room, oArc2 is added as
                    // computed and the method returns.
                    XYZ midPointFromRoom = oArc2.GetMiddlePointOfCurve() + wallVector2 * (oWall.Width + oWall.Width / 2 + 0.001);
                    if (oRoom.IsPointInRoom(midPointFromRoom) && intArea == 0)
                    {
                        Curve clonedLine = oArc2.Clone();
                        XYZ p1 = clonedLine.GetEndPoint(0) + wallVector2 * oWall.Width;
                        XYZ p2 = clonedLine.GetEndPoint(1) + wallVector2 * oWall.Width;
                        oRoomsLines.Add(oRoom, oArc2, oWall, (int)dr["agaId"]);
                        return;
                    }
                }
                else
                {
                    // Probes the wall width plus delta plus 0.001 toward the room. oArc2 is added
                    // as computed when the probe is inside.
                    XYZ midPointFromRoom = oArc2.GetMiddlePointOfCurve() + wallVector2 * (oWall.Width + delta + 0.001);
                    if (oRoom.IsPointInRoom(midPointFromRoom) && intArea == 0)
                    {
                        Curve clonedLine = oArc2.Clone();
                        XYZ p1 = clonedLine.GetEndPoint(0) + wallVector2 * (delta * 2);
                        XYZ p2 = clonedLine.GetEndPoint(1) + wallVector2 * (delta * 2);
                        if (oWall.Width <= maxWallWidth + 0.001)
                        {
                            p1 = clonedLine.GetEndPoint(0) + wallVector2 * oWall.Width;
                            p2 = clonedLine.GetEndPoint(1) + wallVector2 * oWall.Width;
                        }
                        oRoomsLines.Add(oRoom, oArc2, oWall, (int)dr["agaId"]);
                        return;
                    }
                }
            }
            else
            {
                // Exterior, other-function and failing interior arcs are added as computed above.
                oRoomsLines.Add(oRoom, oArc2, oWall, (int)dr["agaId"]);
            }


        }



        /// <summary>
        /// Moves both ends and the point amp by half the wall width along their radial lines, then
        /// builds an arc through them. With radius 10, width 0.4 and innerCoeficient -1, the result
        /// has radius 10.2.
        /// </summary>
        private static Arc gotoWallCenterline1(Wall oWall, Arc oArc, XYZ amp, XYZ center, Arc oArcR, double innerCoeficient)
        {
            XYZ p1 = oArc.GetEndPoint(0) + (center - oArc.GetEndPoint(0)).Normalize() * oWall.Width / 2 * innerCoeficient;
            XYZ p2 = oArc.GetEndPoint(1) + (center - oArc.GetEndPoint(1)).Normalize() * oWall.Width / 2 * innerCoeficient;
            XYZ p3 = amp + (center - amp).Normalize() * oWall.Width / 2 * innerCoeficient;
            oArcR = AlvoNo.Geometry.CurveUtils.NewArc(p1, p2, p3);
            return oArcR;
        }

        #region insert areas
        /// <summary>
        /// Places areas inside boundaries that already exist without drawing new lines.
        /// </summary>
        public void InsertAreas(List<Room> roomList, ElementSet InsertedElementSet = null)
        {
            // Uses the same room data as CreateAreas but only registers each room with its agaId.
            // No curves are offset or drawn, and there is no progress display.
            DataSet ds = HellperClass.GetRoomsWalls(uiApp, ref roomList);

            if (ds == null)
                return;
            DataTable wallsTable = ds.Tables["Walls"];

            AgaRoomsLines oRoomsLines = new AgaRoomsLines(uiApp);

            foreach (DataRow dr in wallsTable.Rows)
            {
                try
                {
                    Room room = dr["RoomElement"] as Room;
                    // Rooms with near-zero area are skipped; any exception skips only the current
                    // row.
                    if (Math.Abs(room.Area) < 0.001)
                        continue;

                    // This overload takes no curve, so AddAreas works from the existing boundaries
                    // for these rooms.
                    oRoomsLines.Add(room, (int)dr["agaId"]);
                }
                catch (Exception) { }
            }
            List<Autodesk.Revit.DB.Area> _areaList = oRoomsLines.AddAreas();
            if (InsertedElementSet != null)
            {
                foreach (Autodesk.Revit.DB.Area area in _areaList)
                {
                    InsertedElementSet.Insert(area);

                }
            }
        }
        #endregion

        /// <summary>
        /// Draws each line from its two end points. There is no exception handling here, so one
        /// failure stops the loop and nothing is returned.
        /// </summary>
        private static List<ModelLine> DrawAreaBoundaryLines(UIApplication oApplication, List<Line> oLines, View oAreaView)
        {
            List<ModelLine> res = new List<ModelLine>();
            foreach (var oLine in oLines)
            {
                var line = DrawAreaBoundaryLine(oApplication, oLine.GetEndPoint(0), oLine.GetEndPoint(1), oAreaView);
                res.Add(line);
            }
            return res;



        }

        /// <summary>
        /// Skips null curves and drops any curve whose creation throws, so the returned list can be
        /// shorter than the input.
        /// </summary>
        private static List<ModelCurve> DrawAreaBoundaryCurves(UIApplication oApplication, List<Curve> oLines, View oAreaView)
        {
            List<ModelCurve> res = new List<ModelCurve>();
            foreach (var oLine in oLines)
            {
                // The cast to object compares the reference itself with null, without any
                // overloaded equality operator.
                if ((object)oLine != null)
                {
                    try
                    {
                        var line = DrawAreaBoundaryCurve(oApplication, oLine, oAreaView);
                        res.Add(line);
                    }
                    catch { }
                }
            }
            return res;
        }

        /// <summary>
        /// DrawsLine and returnsCreated Element
        /// </summary>
        private static ModelLine DrawAreaBoundaryLine(UIApplication oApplication, XYZ XYZ1, XYZ XYZ2, View oAreaView)
        {
            var doc = oApplication.ActiveUIDocument.Document;
            var application = oApplication.Application;
            var oXVector = new XYZ(1, 0, 0);
            var oYVector = new XYZ(0, 1, 0);
            var oOrigin = XYZ1;
            // A horizontal plane at the elevation of the first point, spanned by the X and Y unit
            // vectors, so the new line lies on a level sketch plane.
            var oPlane = AlvoNo.Geometry.PlaneUtils.NewPlane(oXVector, oYVector, oOrigin);

            SketchPlane oSketchPlane = AlvoNo.Geometry.PlaneUtils.NewSketchPlane(doc, oPlane);

            Line oLine = AlvoNo.Geometry.LineUtils.NewLine(XYZ1, XYZ2, true);

            // The view is passed through an "as" cast, so a view that is not a ViewPlan arrives as
            // null.
            return doc.Create.NewAreaBoundaryLine(oSketchPlane, oLine, oAreaView as ViewPlan) as ModelLine;
        }

        private static ModelCurve DrawAreaBoundaryCurve(UIApplication oApplication, Curve oCurve, View oAreaView)
        {
            var doc = oApplication.ActiveUIDocument.Document;
            var application = oApplication.Application;
            var oXVector = new XYZ(1, 0, 0);
            var oYVector = new XYZ(0, 1, 0);
            // The sketch plane passes through the curve's start point, so it sits at that point's
            // elevation.
            var oOrigin = oCurve.GetEndPoint(0);
            var oPlane = AlvoNo.Geometry.PlaneUtils.NewPlane(oXVector, oYVector, oOrigin);

            SketchPlane oSketchPlane = AlvoNo.Geometry.PlaneUtils.NewSketchPlane(doc, oPlane);

            return doc.Create.NewAreaBoundaryLine(oSketchPlane, oCurve, oAreaView as ViewPlan);
        }

        /// <summary>
        /// Returns true and fills _roomList only when the active view is an area plan of a
        /// non-gross-building scheme and has a level. Every selected element that has a level must
        /// be on that level. Elements without a level are skipped, and a cell-based selection adds
        /// a room once per selected cell in its row.
        /// </summary>
        internal bool CheckLevel4SelectedElements(ref List<Room> _roomList, ref System.Windows.Forms.DataGridView dgElements)
        {
            try
            {
                var _view = uiApp.ActiveUIDocument.Document.ActiveView;
                if (_view is ViewPlan)
                {
                    var _viewPlan = _view as ViewPlan;
                    var oViewSubType = _viewPlan.GetObjectTypeAsElement();
                    if (_viewPlan.ViewType == ViewType.AreaPlan && oViewSubType != null &&
                        (oViewSubType is ElementType) && !IsGrossBuilding(_viewPlan))
                    {
                        // The plan's level is the reference, compared by UniqueId with each
                        // selected element's level.
                        var oLevel = _viewPlan.GetParameterValueAsElement(BuiltInParameter.PLAN_VIEW_LEVEL);
                        if (oLevel != null)
                        {
                            string _uniqueId = oLevel.UniqueId;

                            //get selected rooms, check if their level is the same as areaView level [PLAN_VIEW_LEVEL]
                            //if true - add room to collection, else stop
                            _roomList = new List<Room>();
                            foreach (System.Windows.Forms.DataGridViewCell _dgCell in dgElements.SelectedCells)
                            {
                                Element _elem = dgElements.Rows[_dgCell.RowIndex].Cells["ElementObject"].Value as Element;
                                if (_elem.Level() != null)
                                {
                                    if (_elem.Level().UniqueId != _uniqueId)
                                    {
                                        // A single element on another level rejects the whole
                                        // selection, and the out list is reset to null.
                                        _roomList = null;
                                        return false;
                                    }
                                    _roomList.Add(_elem as Room);
                                }
                            }
                            return true;
                        }
                    }
                }
            }
            catch (Exception) { }

            _roomList = null;
            return false;
        }

        /// <summary>
        /// A scheme whose AreaScheme lookup throws is treated as not gross-building, so
        /// CheckLevel4SelectedElements may then accept the view.
        /// </summary>
        internal static bool IsGrossBuilding(ViewPlan viewPlan)
        {
            try
            {
                return viewPlan.AreaScheme.IsGrossBuildingArea;
            }
            catch (Exception) { }
            return false;
        }
    }
}
