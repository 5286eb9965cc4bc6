/*
 * Gathers room boundary data from a Revit model into ADO.NET tables and derives geometry from it
 * for later calculation. GetRoomsWalls walks each selected room's boundary segments into a Walls
 * table and numbers the rows with a running agaId in boundary order. SetWallData then fills gaps
 * and direction vectors by comparing rows by agaId and endpoints. GetFamilyInstances and
 * GetCurtainWalls fill element tables shaped by GetDoorsDTStructure, and SetDistance2HostedObject
 * relates those elements to one boundary line. GetHostedObjectLine and GetWidthAndHeightInWall
 * clip an opening to a segment and to the room's height, and SetNotHostedHolesData probes points
 * beside each element's bounding box to find the rooms on either side. The tables travel between
 * methods in one DataSet and are looked up by table name; a RowFilter set on a default view stays
 * there until another method clears it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using AlvoNo.Revit.RAS.Classes;
using AlvoNo.Utilities.Extensions;
using AlvoNo.Geometry;
using AlvoNo.ElementUtils;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Revit.Extentions;
using Ac.Mui;

namespace AlvoNo.Revit.RAS
{
    /// <summary>
    /// All members are static and the only field is the probe step, so the class keeps no per-call
    /// state; callers pass tables in and read results out of them.
    /// </summary>
    public class HellperClass
    {
        /// <summary>
        /// Distance in Revit internal length units (feet) that CalculateNotHosted uses for two
        /// things: pushing probe points out from a bounding box along the element's orientation,
        /// and spacing the sampled points. It is not readonly, so a change affects every later
        /// probe.
        /// </summary>
        static double NOT_HOSTED_HOLES_CALCULATION_STEP = 3;

        /// <summary>
        /// Returns null without building anything when the document's room boundary location is not
        /// Finish and the user answers No. Otherwise it returns a DataSet named Calculation holding
        /// seven tables, of which only Walls gets rows here: one per boundary segment of each room,
        /// in loop order. roomList is read but never reassigned.
        /// </summary>
        public static DataSet GetRoomsWalls(UIApplication uiApp, ref List<Room> roomList)
        {
            // The && short-circuits, so the Yes/No question is shown only when the boundary
            // location setting differs from Finish.
            if (AreaVolumeSettingsUtils.GetSpatialElementBoundaryLocation(uiApp.ActiveUIDocument.Document, SpatialElementType.Room) != SpatialElementBoundaryLocation.Finish
                && MessageBox.Show(Localization.GetString("messageRoomAreaComputation"), Localization.GetString("globalCaptionValue"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return null;
            }

            // Global sequence over all rooms, raised after every added row by both this loop and
            // AddRoomsWallsRowEmptyElement, so it keeps the boundary order of segments.
            // SetWallData compares these numbers to tell which of two neighbouring rows comes
            // first.
            int agaId = 1;

            DataSet ds = new DataSet("Calculation");
            // The Rooms table is added with no columns and no rows.
            DataTable dtRooms = new DataTable("Rooms");

            // Windows and GenericModels get the Doors schema through Clone, which copies columns
            // but no rows, and are renamed so later code can fetch them by name.
            DataTable dtRoomsWalls = HellperClass.GetWallsDTStructure();
            DataTable dtDoors = HellperClass.GetDoorsDTStructure();
            DataTable dtWindows = dtDoors.Clone();
            dtWindows.TableName = "Windows";
            DataTable dtGenericModels = dtDoors.Clone();
            dtGenericModels.TableName = "GenericModels";
            DataTable dtHostedObjects = HellperClass.GetHostedObjectsDTStructure();
            DataTable dtRoomCeilings = HellperClass.GetRoomCeilingsDTStructure();


            ds.Tables.Add(dtRooms);
            ds.Tables.Add(dtRoomsWalls);
            ds.Tables.Add(dtHostedObjects);
            ds.Tables.Add(dtDoors);
            ds.Tables.Add(dtWindows);
            ds.Tables.Add(dtGenericModels);
            ds.Tables.Add(dtRoomCeilings);

            // The Walls schema carries BoundaryCurve but not these two columns, so they are added
            // here; SetWallData reads BoundarySegmentCurve and filters on
            // BoundarySegmentElementTypeName.
            if(!dtRoomsWalls.Columns.Contains("BoundarySegmentCurve"))
            {
                dtRoomsWalls.Columns.Add("BoundarySegmentCurve", typeof(Curve));
            }
            if(!dtRoomsWalls.Columns.Contains("BoundarySegmentElementTypeName"))
            {
                dtRoomsWalls.Columns.Add("BoundarySegmentElementTypeName");
            }

            foreach (Room room in roomList)
            {
                SpatialElementBoundaryOptions option = new SpatialElementBoundaryOptions();
                // Each inner list is one closed loop of the room's boundary. A room can have
                // several loops, and every segment of every loop becomes one row.
                IList<IList<BoundarySegment>> bssList = room.GetBoundarySegments(option);

                if (bssList != null)
                {
                    foreach (IList<BoundarySegment> boundarySegments in bssList)
                    {
                        if (boundarySegments != null && boundarySegments.Count > 0)
                        {
                            foreach (BoundarySegment boundarySegment in boundarySegments)
                            {
                                // When the lookup yields no element, the row is built by
                                // AddRoomsWallsRowEmptyElement instead and keeps a null WallId,
                                // which SetWallData later tries to fill from a neighbouring row.
                                Element element = CollectorUtils.GetElement(room.Document, boundarySegment.ElementId);

                                if (element != null)
                                {
                                    DataRow dr = dtRoomsWalls.NewRow();
                                    Element el = element;
                                    // WallId and WallElement hold whatever element bounds the
                                    // segment, not only walls; when that is a FamilyInstance,
                                    // SetWallData's second pass handles the row.
                                    dr["WallId"] = el.Id.IntOrLong();
                                    dr["WallElement"] = el;
                                    // ToString yields the .NET type name here, such as
                                    // Autodesk.Revit.DB.FamilyInstance, which is the exact string
                                    // SetWallData filters on.
                                    dr["BoundarySegmentElementTypeName"] = el.ToString();
                                    dr["agaId"] = agaId;
                                    // If any step inside throws, the empty catch swallows it and
                                    // the row is still added with the fields set before the
                                    // failure, so one bad segment does not stop the loop.
                                    try
                                    {
                                        dr["RoomId"] = room.Id.IntOrLong();
                                        dr["RoomElement"] = room;

                                        Curve crv = boundarySegment.GetCurve();
                                        if (crv != null)
                                        {
                                            // CurveType gets the curve's type name; SetWallData
                                            // copies from a neighbour only when its CurveType is
                                            // Autodesk.Revit.DB.Line.
                                            dr["CurveType"] = crv.ToString();
                                            dr["BoundarySegmentCurve"] = crv;

                                            // Only straight segments get endpoint coordinates
                                            // here. For an arc the six Line columns stay DBNull,
                                            // and a null in those columns makes the endpoint
                                            // comparisons in SetWallData's filter evaluate false.
                                            if (crv is Line)
                                            {
                                                Line line = crv as Line;
                                                dr["Length"] = line.Length;
                                                dr["RoomUnboundedHeight"] = room.UnboundedHeight;

                                                // GetEndPoint(0) and GetEndPoint(1) are the
                                                // segment's start and end along the loop;
                                                // SetWallData matches one row's start against
                                                // another row's end, which is why both ends are
                                                // stored.
                                                dr["LineStartX"] = line.GetEndPoint(0).X;
                                                dr["LineStartY"] = line.GetEndPoint(0).Y;
                                                dr["LineStartZ"] = line.GetEndPoint(0).Z;
                                                dr["LineEndX"] = line.GetEndPoint(1).X;
                                                dr["LineEndY"] = line.GetEndPoint(1).Y;
                                                dr["LineEndZ"] = line.GetEndPoint(1).Z;
                                            }
                                            else if (crv is Arc)
                                            {
                                                Arc arc = crv as Arc;
                                                dr["Length"] = arc.Length;
                                                dr["RoomUnboundedHeight"] = room.UnboundedHeight;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    // Added outside the try, so a row exists for every segment
                                    // that has an element, and agaId advances only when a row is
                                    // added.
                                    dtRoomsWalls.Rows.Add(dr);
                                    agaId++;
                                }
                                else
                                {
                                    // foreach iteration variables are read-only and cannot be
                                    // passed by ref, so copies are passed instead.
                                    var localRoom = room;
                                    var tmp = boundarySegment;
                                    AddRoomsWallsRowEmptyElement(uiApp, ref dtRoomsWalls, ref dtHostedObjects, ref dtDoors, ref dtWindows, ref dtGenericModels, ref tmp, ref agaId, ref localRoom);
                                }
                            }
                        }
                    }
                }
            }
            // Must run after every room is walked, since it matches rows against the whole table,
            // across rooms.
            SetWallData(uiApp, dtRoomsWalls);

            // Clears the row filters on the two default views so callers see every row.
            dtDoors.DefaultView.RowFilter = "";
            dtHostedObjects.DefaultView.RowFilter = "";


            return ds;
        }

        /// <summary>
        /// Builds the row for a segment whose element was not found. WallId, WallElement, CurveType
        /// and BoundarySegmentElementTypeName stay DBNull, and a null WallId is the marker
        /// SetWallData looks for. Unlike the main loop, arcs get their endpoints too. agaId is
        /// raised through ref so the caller's counter stays in step.
        /// </summary>
        private static void AddRoomsWallsRowEmptyElement(UIApplication uiApp, ref DataTable dtRoomsWalls, ref DataTable dtHostedObjects, ref DataTable dtDoors, ref DataTable dtWindows, ref DataTable dtGenericModels, ref BoundarySegment oBoundarySegment, ref int agaId, ref Room oRoom)
        {
            DataRow dr = dtRoomsWalls.NewRow();
            dr["agaId"] = agaId;
            // A failure part way leaves the later columns DBNull, but the row is still added below
            // with its agaId.
            try
            {
                dr["RoomId"] = oRoom.Id.IntOrLong();
                dr["RoomElement"] = oRoom;

                Curve crv = oBoundarySegment.GetCurve();
                if (crv != null)
                {
                    dr["BoundarySegmentCurve"] = crv;

                    if (crv is Line)
                    {
                        Line line = crv as Line;
                        dr["Length"] = line.Length;
                        dr["RoomUnboundedHeight"] = oRoom.UnboundedHeight;

                        dr["LineStartX"] = line.GetEndPoint(0).X;
                        dr["LineStartY"] = line.GetEndPoint(0).Y;
                        dr["LineStartZ"] = line.GetEndPoint(0).Z;
                        dr["LineEndX"] = line.GetEndPoint(1).X;
                        dr["LineEndY"] = line.GetEndPoint(1).Y;
                        dr["LineEndZ"] = line.GetEndPoint(1).Z;
                    }
                    else if (crv is Arc)
                    {
                        Arc arc = crv as Arc;
                        dr["Length"] = arc.Length;
                        dr["RoomUnboundedHeight"] = oRoom.UnboundedHeight;
                        // Arc endpoints are stored so SetWallData can build its endpoint filter
                        // from this row's start even when the segment is curved.
                        dr["LineStartX"] = arc.GetEndPoint(0).X;
                        dr["LineStartY"] = arc.GetEndPoint(0).Y;
                        dr["LineStartZ"] = arc.GetEndPoint(0).Z;
                        dr["LineEndX"] = arc.GetEndPoint(1).X;
                        dr["LineEndY"] = arc.GetEndPoint(1).Y;
                        dr["LineEndZ"] = arc.GetEndPoint(1).Z;
                    }
                }
            }
            catch
            {
            }

            dtRoomsWalls.Rows.Add(dr);
            agaId++;
        }

        /// <summary>
        /// Clips a hosted element's line (oLine) onto the boundary segment stored in dr, working in
        /// the horizontal plane at calculatingPointZ. It returns the clipped piece ordered from the
        /// segment's start, or null. Null comes back when the element's bounding box does not span
        /// calculatingPointZ, when oLine projects to a single point on the segment, or when neither
        /// distance test against the wall width plus WallWidthAddition passes. The ref parameters
        /// are never reassigned.
        /// </summary>
        public static Line GetHostedObjectLine(ref Element oWallHosted, ref Wall oWallMain, ref Room room, Line oLine, ref DataRow dr, double calculatingPointZ, double WallWidthAddition = 0)
        {
            BoundingBoxXYZ opw = oWallHosted.get_BoundingBox(null);

            // A tolerance of 0.001 on each side lets an element whose box only touches the height
            // still count.
            if (opw != null && opw.Min.Z - 0.001 < calculatingPointZ && opw.Max.Z + 0.001 > calculatingPointZ)
            {
                // dynamic makes the later comparisons bind at run time; the value is still a
                // double.
                dynamic wallWidth = oWallMain.Width + WallWidthAddition;

                // Both lines are flattened to calculatingPointZ, so the projections and distances
                // below measure only plan offsets.
                XYZ lineStart = new XYZ(dr["LineStartX"].TryCast<double>(), dr["LineStartY"].TryCast<double>(), calculatingPointZ);
                XYZ lineEnd = new XYZ(dr["LineEndX"].TryCast<double>(), dr["LineEndY"].TryCast<double>(), calculatingPointZ);

                Line lineOriginal = LineUtils.NewLineBound(lineStart, lineEnd);
                XYZ lineVector = (lineOriginal.GetEndPoint(1) - lineOriginal.GetEndPoint(0)).Normalize();

                XYZ lineStart2 = new XYZ(oLine.GetEndPoint(0).X, oLine.GetEndPoint(0).Y, calculatingPointZ);
                XYZ lineEnd2 = new XYZ(oLine.GetEndPoint(1).X, oLine.GetEndPoint(1).Y, calculatingPointZ);

                // Example, taking GetPointProjected as the foot of the perpendicular: segment
                // (0,0)-(10,0), oLine (3,0.2)-(5,0.2) and wall width 0.5 give projections (3,0)
                // and (5,0), each 0.2 away. The first branch below then returns (3,0)-(5,0),
                // because 3 < 5 measured from the segment start.
                XYZ lineStartProjected = lineOriginal.GetPointProjected(lineStart2);
                XYZ lineEndProjected = lineOriginal.GetPointProjected(lineEnd2);

                // Projections closer than 0.001 mean oLine runs across the segment or is a point,
                // so no width on the segment can be taken.
                if (Math.Abs(lineStartProjected.DistanceTo(lineEndProjected)) < 0.001)
                {
                    return(null);
                }

                XYZ lineStartProjectedInWallTh = null;
                XYZ lineEndProjectedInWallTh = null;
                // An end counts as inside the wall when its offset from the segment is at most the
                // wall width; one such end is enough for the first branch.
                if (lineStart2.DistanceTo(lineStartProjected) <= wallWidth)
                {
                    lineStartProjectedInWallTh = lineStartProjected;
                }
                if (lineEnd2.DistanceTo(lineEndProjected) <= wallWidth)
                {
                    lineEndProjectedInWallTh = lineEndProjected;
                }
                if ((lineStartProjectedInWallTh != null) || (lineEndProjectedInWallTh != null))
                {
                    Line lineTrimmed = null;
                    // Both distances are taken from the segment start, so the returned line runs
                    // in the segment's own direction whichever way oLine points.
                    double disStart = lineStart.DistanceTo(lineStartProjected);
                    double disEnd = lineStart.DistanceTo(lineEndProjected);

                    if (disStart < disEnd)
                    {
                        lineTrimmed = LineUtils.NewLineBound(lineStartProjected, lineEndProjected);
                    }
                    else
                    {
                        lineTrimmed = LineUtils.NewLineBound(lineEndProjected, lineStartProjected);
                    }
                    return(lineTrimmed);
                }
                else
                {
                    // Second attempt when both ends of oLine sit farther than the wall width. The
                    // projected points are mapped back onto oLine itself, and the same width test
                    // is applied to both gaps.
                    Line lineOriginalMoodifiedByWallWidth = LineUtils.NewLineBound(lineStart2, lineEnd2);
                    XYZ lineWidthStartProjected = lineOriginalMoodifiedByWallWidth.GetPointProjected(lineStartProjected);
                    XYZ lineWidthEndProjected = lineOriginalMoodifiedByWallWidth.GetPointProjected(lineEndProjected);

                    double lineWidthStartProjectedDistance = lineWidthStartProjected.DistanceTo(lineStartProjected);
                    double lineWidthEndProjectedDistance = lineWidthEndProjected.DistanceTo(lineEndProjected);

                    if (Math.Abs(lineWidthStartProjectedDistance) <= wallWidth && Math.Abs(lineWidthEndProjectedDistance) <= wallWidth)
                    {
                        double d_TO_lineStart = lineStart.DistanceTo(lineWidthStartProjected);
                        double d_TO_lineStart2 = lineStart.DistanceTo(lineWidthEndProjected);
                        Line lineTrimmed = null;
                        // When the two back-projected points are equally far from the segment
                        // start, the start-to-end order is kept; otherwise it is swapped.
                        if (Math.Abs(d_TO_lineStart - d_TO_lineStart2) < 0.001)
                        {
                            lineTrimmed = LineUtils.NewLineBound(lineStartProjected, lineEndProjected);
                        }
                        else
                        {
                            lineTrimmed = LineUtils.NewLineBound(lineEndProjected, lineStartProjected);
                        }
                        return lineTrimmed;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Computes an opening's width along the boundary segment in dr and its height inside the
        /// room, writing both into Width and Height. With no family instance, Height becomes the
        /// wall's height clipped to the room and Width keeps its passed value. Negative results are
        /// clamped to zero at the end.
        /// </summary>
        internal static void GetWidthAndHeightInWall(Wall oWall, FamilyInstance oFamilyInstance, Room oRoom, ref double Width, ref double Height, ref DataRow dr, ref double? HeightMax, double WallWidthAddition = 0)
        {
            double elevation = 0;
            double height = 0;

            // The wall's vertical span starts at its level elevation plus base offset and rises by
            // WALL_USER_HEIGHT_PARAM, the unconnected height. Both parameter values are cast
            // straight to double.
            double wallOffset = (double)oWall.GetParameterValue(BuiltInParameter.WALL_BASE_OFFSET);
            double wallHeight = (double)oWall.GetParameterValue(BuiltInParameter.WALL_USER_HEIGHT_PARAM);
            double wallLevelElevation = oWall.Level().Elevation;

            double wallFromLevelElevation = wallLevelElevation + wallOffset;
            double wallToLevelElevation = wallFromLevelElevation + wallHeight;
            // The room's location point Z is the bottom of the calculation band, and
            // UnboundedHeight sets its top.
            double CalculatingPointElevation = ((LocationPoint)oRoom.Location).Point.Z;
            double UnboundedHeightElevation = CalculatingPointElevation + oRoom.UnboundedHeight;

            if (oFamilyInstance != null)
            {
                // Width and Height first receive the instance's own size. Height is used for the
                // instance top just below and is then replaced by the clipped result.
                oFamilyInstance.GetWidthAndHeight(ref Width, ref Height);
                double familyInstanceFromLevelElevation = ((LocationPoint)oFamilyInstance.Location).Point.Z;
                double familyInstanceToLevelElevation = familyInstanceFromLevelElevation + Height;
                // The bottom is the higher of wall base and instance base, and the top is the
                // lower of wall top and instance top. Example: a wall from 0 to 3, a door at 0
                // with height 2.1 and a room at 0 with unbounded height 2.5 give bottom 0 and top
                // 2.1. With HeightMax 2.0 the top drops to 2.0 and Height becomes 2.0.
                if (wallFromLevelElevation >= familyInstanceFromLevelElevation)
                {
                    elevation = wallFromLevelElevation;
                }
                else
                {
                    elevation = familyInstanceFromLevelElevation;
                }
                if (wallToLevelElevation >= familyInstanceToLevelElevation)
                {
                    height = familyInstanceToLevelElevation;
                }
                else
                {
                    height = wallToLevelElevation;
                }
            }
            else
            {
                elevation = wallFromLevelElevation;
                height = wallToLevelElevation;
            }
            // Clips to the room band, so parts of the wall or opening below the room's point or
            // above its unbounded height are not counted.
            if (elevation <= CalculatingPointElevation)
            {
                elevation = CalculatingPointElevation;
            }
            if (height >= UnboundedHeightElevation)
            {
                height = UnboundedHeightElevation;
            }

            // HeightMax caps the top elevation, not the resulting height.
            if (HeightMax.HasValue && height >= HeightMax)
            {
                height = (double)HeightMax;
            }


            Height = height - elevation;
            if (oFamilyInstance != null)
            {
                XYZ FamilyInstanceLocationPoint = oFamilyInstance.GetLocationPointPoint();
                if (FamilyInstanceLocationPoint != null)
                {
                    // p1 is the instance's plan position lifted to the segment's start Z. The row
                    // must hold numeric LineStart and LineEnd values, because a DBNull there makes
                    // these casts throw.
                    XYZ p1 = new XYZ(FamilyInstanceLocationPoint.X, FamilyInstanceLocationPoint.Y, (double)dr["LineStartZ"]);
                    XYZ p2 = new XYZ((double)dr["LineStartX"], (double)dr["LineStartY"], (double)dr["LineStartZ"]);
                    XYZ p3 = new XYZ((double)dr["LineEndX"], (double)dr["LineEndY"], (double)dr["LineEndZ"]);
                    XYZ p4 = (p3 - p2).Normalize();

                    // Width is kept only when the segment direction is at right angles to the
                    // instance's facing, within 0.001 radians; an instance facing along the
                    // segment gets width 0.
                    if (Math.Abs(Math.PI / 2 - p4.AngleTo(oFamilyInstance.FacingOrientation)) < 0.001)
                    {
                        Line hostLine = LineUtils.NewLineBound(p2, p3);
                        // Projects onto the unbounded line through the segment, so the offset test
                        // works even when the instance lies beyond the segment's ends.
                        XYZ projP1 = LineUtils.NewLineUnbound(p2, p4).GetPointProjected(p1);
                        if (projP1.DistanceTo(p1) <= oWall.Width + WallWidthAddition)
                        {
                            // Example: an instance projected at (4,0) on segment (0,0)-(10,0) with
                            // Width 2 gives half-width points (5,0) and (3,0), both inside the
                            // segment, so Width stays 2. If the projection onto the bounded
                            // hostLine stops at the segment ends, an instance near an end is cut
                            // to the part over the segment.
                            XYZ pw = projP1 + p4 * Width / 2;
                            XYZ pw2 = projP1 + (p4 * Width / 2) * (-1);
                            XYZ pointOnLine1 = hostLine.GetPointProjected(pw);
                            XYZ pointOnLine2 = hostLine.GetPointProjected(pw2);
                            Width = pointOnLine1.DistanceTo(pointOnLine2);
                        }
                        else
                        {
                            // An instance farther from the segment than the wall width plus
                            // WallWidthAddition is treated as not on this segment.
                            Width = 0;
                        }
                    }
                    else
                    {
                        Width = 0;
                    }
                }
            }

            // Negative results, from a band lying entirely above or below the room, are clamped to
            // zero.
            if (Height <= 0)
            {
                Height = 0;
            }
            if (Width <= 0)
            {
                Width = 0;
            }
        }

        /// <summary>
        /// Adds one row per curtain wall of the active document, or of linkedDocument when one is
        /// given, into a table with Id and ElementObject columns. The midpoint of the wall's
        /// location line is added only when the table has a Location column.
        /// </summary>
        public static void GetCurtainWalls(UIApplication oApplication, DataTable oDataTable, Document linkedDocument = null)
        {
            ElementCategoryFilter familyCategoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_Walls);
            // The collector gathers by category only, so the is Wall test below drops other
            // members of the category, such as wall types.
            System.Collections.IEnumerator enumerator = null;
            if (linkedDocument == null)
            {
                enumerator = new FilteredElementCollector(oApplication.ActiveUIDocument.Document)
                        .WherePasses(familyCategoryFilter).GetEnumerator();
            }
            else
            {
                enumerator = new FilteredElementCollector(linkedDocument)
                        .WherePasses(familyCategoryFilter).GetEnumerator();
            }

            while (enumerator.MoveNext())
            {
                // Each element has its own try, so an exception skips only that wall.
                try
                {
                    if (enumerator.Current is Autodesk.Revit.DB.Wall)
                    {
                        Wall w = enumerator.Current as Wall;
                        if (w.WallType.Kind == WallKind.Curtain)
                        {
                            DataRow dr = oDataTable.NewRow();
                            dr["Id"] = w.Id.IntOrLong();
                            dr["ElementObject"] = w;

                            if (oDataTable.Columns.Contains("Location"))
                            {
                                // A curtain wall whose location curve is not a Line leaves line
                                // null; the next line then throws, and the catch drops the wall
                                // without adding its row. Example midpoint: ends (0,0,0) and
                                // (4,2,0) give (2,1,0).
                                Line line = ((LocationCurve)w.Location).Curve as Line;
                                XYZ tmp = (line.GetEndPoint(0) + line.GetEndPoint(1)) / 2;
                                dr["LocationPointX"] = tmp.X;
                                dr["LocationPointY"] = tmp.Y;
                                dr["LocationPointZ"] = tmp.Z;
                            }
                            oDataTable.Rows.Add(dr);
                        }
                    }
                }
                catch(Exception)
                {
                }
            }
        }

        /// <summary>
        /// Creates a NotHosted table, runs the room probe over every row of the Doors, Windows and
        /// GenericModels tables into it, and adds it to dsCalculation. The DataSet must already
        /// hold those three tables by name and must not yet hold one named NotHosted, since
        /// Tables.Add throws on a duplicate name.
        /// </summary>
        public static void SetNotHostedHolesData(UIApplication uiApp, ref DataSet dsCalculation)
        {
            DataTable dt = new DataTable("NotHosted");

            dt.Columns.Add("RoomId", typeof(int));
            dt.Columns.Add("RoomElement", typeof(Element));
            dt.Columns.Add("FamilyInstanceId", typeof(int));
            dt.Columns.Add("FamilyInstanceElement", typeof(Element));
            dt.Columns.Add("FamilyInstanceHostId", typeof(int));
            dt.Columns.Add("FamilyInstanceHostElement", typeof(Element));
            dt.Columns.Add("FaceOriented", typeof(bool));
            dt.Columns.Add("X", typeof(double));
            dt.Columns.Add("Y", typeof(double));
            dt.Columns.Add("Z", typeof(double));

            // Clears filters left on the default views, such as the HostId filter
            // SetDistance2HostedObject sets, so the tables leave this method unfiltered.
            dsCalculation.Tables["Doors"].DefaultView.RowFilter = "";
            dsCalculation.Tables["Windows"].DefaultView.RowFilter = "";
            dsCalculation.Tables["GenericModels"].DefaultView.RowFilter = "";

            DataTable dtDoors = dsCalculation.Tables["Doors"]; 
            DataTable dtWindows = dsCalculation.Tables["Windows"]; 
            DataTable dtGenerics = dsCalculation.Tables["GenericModels"];

            // All three sources append to the same table, so one element can produce several rows,
            // one per room and side.
            CalculateNotHostedHolesData(uiApp, ref dtDoors, ref dt);
            CalculateNotHostedHolesData(uiApp, ref dtWindows, ref dt);
            CalculateNotHostedHolesData(uiApp, ref dtGenerics, ref dt);

            dsCalculation.Tables.Add(dt);
        }


        /// <summary>
        /// For one wall and one boundary line, adds a HostedObjects row for each instance in
        /// dtFamilyInstances hosted by that wall, recording its distance to the line and whether it
        /// qualifies as lying in the wall. agaId is copied into every row. Instances need numeric
        /// LocationPointX/Y/Z values, which GetFamilyInstances writes only for point-located
        /// instances in a table with those columns.
        /// </summary>
        public static void SetDistance2HostedObject(UIApplication uiApp, DataTable dtHostedObjects, DataTable dtFamilyInstances, Line oLine, Wall oWall, Room oRoom, int agaId)
        {
            DataView dv = dtFamilyInstances.DefaultView;
            // The filter stays on the table's default view after return; SetNotHostedHolesData and
            // GetRoomsWalls reset such filters.
            dv.RowFilter = "HostId=" + oWall.Id.IntOrLong().ToString();

            foreach (DataRowView d in dv)
            {
                XYZ p = new XYZ((double)d.Row["LocationPointX"], (double)d.Row["LocationPointY"], (double)d.Row["LocationPointZ"]);
                // Curve.Distance gives the shortest 3D distance from the point to the bounded
                // line.
                double distance = oLine.Distance(p);

                DataRow dr = dtHostedObjects.NewRow();
                dr["Type"] = dtFamilyInstances.TableName;
                dr["agaId"] = agaId;
                dr["HostId"] = oWall.Id.IntOrLong();
                dr["HostElement"] = oWall;
                dr["HostedId"] = d.Row["Id"];
                dr["HostedElement"] = d.Row["ElementObject"];

                // The first test is in 3D; when it succeeds, no Qualified point is stored.
                if (oWall.Width > distance)
                {
                    dr["Qualified"] = true;
                }
                else if(p.Z >= oLine.GetEndPoint(0).Z && p.Z <= oLine.GetEndPoint(0)
                    .Z + oRoom.UnboundedHeight-0.01)
                {
                    // Projekt je pouze o Z
                    XYZ p2 = new XYZ(p.X, p.Y, oLine.GetEndPoint(0).Z);
                    // This second test runs only for points inside the room's height band, from
                    // the line's Z up to 0.01 below Z plus UnboundedHeight. Example: a line along
                    // X at Z 0, width 0.5 and point (3,0.2,1) give a 3D distance of about 1.02,
                    // but the flattened point is 0.2 away. So it qualifies, and QualifiedX/Y/Z get
                    // (3,0,0).
                    distance = oLine.Distance(p2);

                    if (oWall.Width > distance)
                    {
                        dr["Qualified"] = true;

                        if (dtHostedObjects.Columns.Contains("QualifiedX")
                            && dtHostedObjects.Columns.Contains("QualifiedY")
                            && dtHostedObjects.Columns.Contains("QualifiedZ"))
                        {
                            // Project uses the original point p, not the flattened one; a null
                            // result leaves the three columns empty.
                            IntersectionResult tmp = oLine.Project(p);
                            if (tmp != null)
                            {
                                XYZ point = tmp.XYZPoint;
                                dr["QualifiedX"] = point.X;
                                dr["QualifiedY"] = point.Y;
                                dr["QualifiedZ"] = point.Z;
                            }
                        }
                    }
                }
                // Holds the flattened distance when the band test passed, otherwise the 3D one.
                // Qualified stays DBNull, not false, for rows that fail both tests.
                dr["Distance2Host"] = distance;

                dtHostedObjects.Rows.Add(dr);
            }
        }

        /// <summary>
        /// For each element in the table, probes beside its bounding box in the facing direction
        /// and then in the opposite one. It records rooms for a side only when that side saw more
        /// than one distinct result, counting no room as a result. Elements without a bounding box,
        /// or that are neither FamilyInstance nor Wall, are skipped, and any exception skips only
        /// that row.
        /// </summary>
        public static void CalculateNotHostedHolesData(UIApplication uiApp, ref DataTable dtFamilyInstanceData, ref DataTable dtNotHosted)
        {
            XYZ direction = null;

            foreach (DataRow dr in dtFamilyInstanceData.Rows)
            {
                try
                {
                    // Reset for each row, so a direction from the previous element cannot carry
                    // over.
                    direction = null;

                    Element elem = dr["ElementObject"] as Element;

                    BoundingBoxXYZ bb = elem.get_BoundingBox(null);
                    if (bb != null)
                    {
                        if (elem is FamilyInstance)
                        {
                            direction = (elem as FamilyInstance).FacingOrientation.Normalize();
                        }
                        else if (elem is Wall)
                        {
                            direction = (elem as Wall).Orientation.Normalize();
                        }

                        if (direction == null)
                        {
                            continue;
                        }

                        Dictionary<long, AlvoNo.Revit.RAS.Classes.AgaCheckPointRoom> oRooms = CalculateNotHosted(uiApp, elem, bb, direction);
                        if(oRooms.Count > 1)
                        {
                            AddFoundElementDataRow(oRooms, elem, ref dtNotHosted, true);
                        }

                        // FaceOriented is true for rows from the facing probe and false for the
                        // reversed one.
                        direction = direction * -1;
                        oRooms = CalculateNotHosted(uiApp, elem, bb, direction);
                        if(oRooms.Count > 1)
                        {
                            AddFoundElementDataRow(oRooms, elem, ref dtNotHosted, false);
                        }
                    }

                }
                catch (Exception)
                {
                }

            }
        }

        /// <summary>
        /// Adds one NotHosted row per probed room and skips the no-room entry, whose key is -1 and
        /// whose Room is null. Host columns are filled only for a hosted FamilyInstance, and X, Y,
        /// Z hold the first probe point that hit that room.
        /// </summary>
        public static void AddFoundElementDataRow(Dictionary<long, AlvoNo.Revit.RAS.Classes.AgaCheckPointRoom> oRooms, Element oElement, ref DataTable dtNotHosted, bool FaceOriented)
        {
            foreach (var kv in oRooms)
            {
                AlvoNo.Revit.RAS.Classes.AgaCheckPointRoom acr = kv.Value;
                if (acr != null && acr.Room != null)
                {
                    DataRow dr = dtNotHosted.NewRow();
                    dr["RoomId"] = acr.Room.Id.IntOrLong();
                    dr["RoomElement"] = acr.Room;
                    dr["FamilyInstanceId"] = oElement.Id.IntOrLong();
                    dr["FamilyInstanceElement"] = oElement;
                    if (oElement is FamilyInstance)
                    {
                        FamilyInstance fi = oElement as FamilyInstance;
                        if (fi.Host != null)
                        {
                            dr["FamilyInstanceHostId"] = fi.Host.Id.IntOrLong();
                            dr["FamilyInstanceHostElement"] = fi.Host;
                        }
                    }
                    dr["FaceOriented"] = FaceOriented;
                    if (acr.CheckPoint != null)
                    {
                        dr["X"] = acr.CheckPoint.X;
                        dr["Y"] = acr.CheckPoint.Y;
                        dr["Z"] = acr.CheckPoint.Z;
                    }

                    dtNotHosted.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// Returns the rooms found at probe points pushed NOT_HOSTED_HOLES_CALCULATION_STEP out
        /// from the element's bounding box along orient, keyed by room id with -1 for no room. The
        /// Min and Max corners are always probed. Only when those already differ, or for any Wall,
        /// does it add probes up two vertical box edges and over a grid across the box. Rooms are
        /// looked up in the active document at the element's phase.
        /// </summary>
        private static Dictionary<long, AlvoNo.Revit.RAS.Classes.AgaCheckPointRoom> CalculateNotHosted(UIApplication uiApp, Element oElement, BoundingBoxXYZ bb, XYZ orient)
        {
            Dictionary<long, AlvoNo.Revit.RAS.Classes.AgaCheckPointRoom> rd = new Dictionary<long, AlvoNo.Revit.RAS.Classes.AgaCheckPointRoom>();

            Phase phase = oElement.GetPhase();

            XYZ checkPoint;
            Room oRoom;

            // Corner probes: bb.Min and bb.Max, each moved one step along orient.
            checkPoint = bb.Min + orient * NOT_HOSTED_HOLES_CALCULATION_STEP;
            oRoom = uiApp.ActiveUIDocument.Document.GetRoomAtPoint(checkPoint, phase);
            AddElement(ref rd, oRoom, checkPoint);

            checkPoint = bb.Max + orient * NOT_HOSTED_HOLES_CALCULATION_STEP;
            oRoom = uiApp.ActiveUIDocument.Document.GetRoomAtPoint(checkPoint, phase);
            AddElement(ref rd, oRoom, checkPoint);

            // Example with step 3: a box from Z 0 to 7 gives edge probes at Z 3 and 6. The third
            // point, at Z 9, is above the top and ends the loop.
            if (rd.Count > 1 || oElement is Wall)
            {
                XYZ pointStart = bb.Min;
                XYZ pointEnd = new XYZ(bb.Min.X, bb.Min.Y, bb.Max.Z);
                XYZ vektor = (pointEnd - pointStart).Normalize();
                // At most three points per edge, so on a tall box only heights up to three steps
                // above the bottom are probed.
                for (int j = 1; j <= 3; j++)
                {
                    try
                    {
                        XYZ point = pointStart + vektor * NOT_HOSTED_HOLES_CALCULATION_STEP * j;
                        if (point.Z > pointEnd.Z)
                        {
                            break;
                        }

                        checkPoint = point + orient * NOT_HOSTED_HOLES_CALCULATION_STEP;
                        oRoom = uiApp.ActiveUIDocument.Document.GetRoomAtPoint(checkPoint, phase);
                        AddElement(ref rd, oRoom, checkPoint);
                    }
                    catch (Exception)
                    {
                    }
                }

                pointStart = new XYZ(bb.Max.X, bb.Max.Y, bb.Min.Z);
                pointEnd = bb.Max;
                vektor = (pointEnd - pointStart).Normalize();
                for (int j = 1; j <= 3; j++)
                {
                    try
                    {
                        XYZ point = pointStart + vektor * NOT_HOSTED_HOLES_CALCULATION_STEP * j;
                        if (point.Z > pointEnd.Z)
                        {
                            break;
                        }

                        checkPoint = point + orient * NOT_HOSTED_HOLES_CALCULATION_STEP;
                        oRoom = uiApp.ActiveUIDocument.Document.GetRoomAtPoint(checkPoint, phase);
                        AddElement(ref rd, oRoom, checkPoint);
                    }
                    catch (Exception)
                    {
                    }
                }

                // The grid needs the plan diagonal from Min to Max to be longer than one step. For
                // a diagonal of 7 it places columns at 3 and 6 along it, and each column is probed
                // at up to three heights from the bottom.
                XYZ pointA = bb.Min;
                XYZ pointB = new XYZ(bb.Max.X, bb.Max.Y, bb.Min.Z);
                double distance = pointA.DistanceTo(pointB);
                if (distance > NOT_HOSTED_HOLES_CALCULATION_STEP)
                {
                    XYZ pointD = new XYZ(bb.Min.X, bb.Min.Y, bb.Max.Z);

                    vektor = (pointB - pointA).Normalize();
                    for (int j = 1; j <= 3; j++)
                    {
                        try
                        {
                            if (NOT_HOSTED_HOLES_CALCULATION_STEP * j > distance)
                            {
                                break;
                            }
                            pointStart = pointA + vektor * NOT_HOSTED_HOLES_CALCULATION_STEP * j;
                            pointEnd = pointD + vektor * NOT_HOSTED_HOLES_CALCULATION_STEP * j;

                            XYZ vektor2 = (pointEnd - pointStart).Normalize();

                            for (int i = 1; i <= 3; i++)
                            {
                                try
                                {
                                    XYZ point = pointStart + vektor2 * NOT_HOSTED_HOLES_CALCULATION_STEP * i;
                                    if (point.Z > pointEnd.Z)
                                    {
                                        break;
                                    }

                                    checkPoint = point + orient * NOT_HOSTED_HOLES_CALCULATION_STEP;
                                    oRoom = uiApp.ActiveUIDocument.Document.GetRoomAtPoint(checkPoint, phase);
                                    AddElement(ref rd, oRoom, checkPoint);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            return rd;
        }

        /// <summary>
        /// Keeps only the first check point per key: a null room goes under -1, any other element
        /// under its id. The catch means a failing add is ignored.
        /// </summary>
        private static void AddElement(ref Dictionary<long, AlvoNo.Revit.RAS.Classes.AgaCheckPointRoom> rd, Element oElement, XYZ checkPoint)
        {
            try
            {
                if (oElement == null)
                {
                    if (!rd.ContainsKey(-1))
                    {
                        // oElement is null here, so the stored Room is null as well.
                        rd.Add(-1, new AlvoNo.Revit.RAS.Classes.AgaCheckPointRoom(checkPoint, oElement as Room));
                    }
                }
                else
                {
                    if (!rd.ContainsKey(oElement.Id.IntOrLong()))
                    {
                        rd.Add(oElement.Id.IntOrLong(), new AlvoNo.Revit.RAS.Classes.AgaCheckPointRoom(checkPoint, oElement as Room));
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Fills oDataTable with the point-located family instances of oCategory in the active
        /// document whose bounding boxes meet any selected room's bounding box scaled by 1.5. Each
        /// optional column is written only if the table has it. Rooms whose box cannot be built are
        /// skipped silently.
        /// </summary>
        public static void GetFamilyInstances(List<Room> selectedRooms, UIApplication oApplication, BuiltInCategory oCategory, DataTable oDataTable)
        {
            ElementCategoryFilter eleccatfilt = new ElementCategoryFilter(oCategory);
            IList<ElementFilter> rooomBoundingBoxes = new List<ElementFilter>();
            foreach (Room room in selectedRooms)
            {
                try
                {
                    Outline o = room.GetBoundingBox().GetOutline();
                    if (o != null)
                    {
                        // Enlarging the outline lets elements just outside the room's own box pass
                        // the intersect test.
                        o.Scale(1.5);
                        BoundingBoxIntersectsFilter bb = new BoundingBoxIntersectsFilter(o);
                        if (bb != null)
                        {
                            rooomBoundingBoxes.Add(bb);
                        }
                    }
                }
                catch {
                }
            }

            // Or-combines the per-room boxes, so an instance near several selected rooms still
            // yields one row.
            LogicalOrFilter lof = new LogicalOrFilter(rooomBoundingBoxes);
            System.Collections.IEnumerator enumerator = null;
            enumerator = new FilteredElementCollector(oApplication.ActiveUIDocument.Document)
                    .OfCategory(oCategory)
                    .WherePasses(lof).GetEnumerator();

            while (enumerator.MoveNext())
            {
                // Only FamilyInstances with a LocationPoint get a row; other elements of the
                // category are skipped.
                if (enumerator.Current is FamilyInstance)
                {
                    FamilyInstance fi = enumerator.Current as FamilyInstance;
                    if (fi.Location != null && fi.Location is LocationPoint)
                    {
                        DataRow dr = oDataTable.NewRow();
                        dr["Id"] = fi.Id.IntOrLong();
                        dr["ElementObject"] = fi;
                        Location l = null;
                        if (oDataTable.Columns.Contains("Location"))
                        {
                            if (fi.Location != null)
                            {
                                l = fi.Location;
                                dr["Location"] = l.ToString();

                                if (oDataTable.Columns.Contains("LocationPointX")
                                    && oDataTable.Columns.Contains("LocationPointY")
                                    && oDataTable.Columns.Contains("LocationPointZ")
                                    && l is LocationPoint)
                                {
                                    LocationPoint lp = l as LocationPoint;
                                    dr["LocationPointX"] = lp.Point.X;
                                    dr["LocationPointY"] = lp.Point.Y;
                                    dr["LocationPointZ"] = lp.Point.Z;
                                }
                            }
                            else
                            {
                                BoundingBoxXYZ bbb = fi.get_BoundingBox(null);
                                if (bbb == null)
                                {
                                    continue;
                                }
                                dr["LocationPointX"] = bbb.Min.X;
                                dr["LocationPointY"] = bbb.Min.Y;
                                dr["LocationPointZ"] = bbb.Min.Z;
                            }
                        }

                        // HostId stays DBNull for unhosted instances; SetDistance2HostedObject
                        // filters on this column.
                        if (oDataTable.Columns.Contains("HostId"))
                        {
                            if (fi.Host != null)
                            {
                                dr["HostId"] = fi.Host.Id.IntOrLong();
                            }
                        }

                        // The phase is read once per instance and used for all three room lookups.
                        Phase p = fi.GetPhase();

                        if (oDataTable.Columns.Contains("FromRoom"))
                        {
                            try
                            {
                                // The phase-based lookup is tried first, and the extension
                                // fallback only when it gives null. Each of the three lookups has
                                // its own catch, so a failure leaves only its own columns empty.
                                Room fromRoom = fi.get_FromRoom(p);
                                if (fromRoom == null)
                                {
                                    fromRoom = fi.GetWindowDoorRoomFrom();
                                }

                                if (fromRoom != null)
                                {
                                    dr["FromRoom"] = fromRoom;
                                    // The UniqueId string is stored next to the Room object.
                                    dr["FromRoomUid"] = fromRoom.UniqueId;
                                }
                            }
                            catch (Exception)
                            {
                            }

                        }

                        if (oDataTable.Columns.Contains("ToRoom"))
                        {
                            try
                            {
                                Room toRoom = fi.get_ToRoom(p);
                                if (toRoom == null)
                                {
                                    toRoom = fi.GetWindowDoorRoomTo();
                                }
                                if (toRoom != null)
                                {
                                    dr["ToRoom"] = toRoom;
                                    dr["ToRoomUid"] = toRoom.UniqueId;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        if (oDataTable.Columns.Contains("Room"))
                        {
                            try
                            {
                                Room room = fi.get_Room(p);
                                if (room == null)
                                {
                                    room = fi.GetRoom();
                                }
                                if (room != null)
                                {
                                    dr["Room"] = room;
                                    dr["RoomUid"] = room.UniqueId;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        oDataTable.Rows.Add(dr);
                    }
                }
            }
        }

        /// <summary>
        /// Fills missing wall data and a direction Vector on Walls rows in two passes, then commits
        /// all changes. The first pass gives rows without a WallId the wall, room and height of the
        /// row whose end meets their start. The second pass sets Vector on groups of three or four
        /// rows bounded by the same FamilyInstance in the same room.
        /// </summary>
        public static void SetWallData(UIApplication app, DataTable dtRoomsWalls)
        {
            if (!dtRoomsWalls.Columns.Contains("Vector"))
            {
                dtRoomsWalls.Columns.Add("Vector", typeof(XYZ));
            }
            // Rows with a null WallId come from AddRoomsWallsRowEmptyElement; they are walked in
            // agaId order with one progress tick each.
            DataView dvWallNotFound = new DataView(dtRoomsWalls, "WallId is null", "agaId", DataViewRowState.CurrentRows);
            if (dvWallNotFound != null)
            {
                ProgressUtilities.InitCounter(dvWallNotFound.Count, false);
            }
            foreach (DataRowView dataRowViewWallNotFound in dvWallNotFound)
            {
                ProgressUtilities.IncrementProgressCounter(false);
                DataRow drNotFound = dataRowViewWallNotFound.Row;
                // Matches rows with a WallId whose end lies within 0.001 of this row's start on
                // every axis, across all rooms. InvariantCulture keeps '.' as the decimal
                // separator that the DataView expression parser needs.
                string filter = "WallId is not null"
                    + " AND (LineEndX - " + Convert.ToString(drNotFound["LineStartX"], CultureInfo.InvariantCulture) + ") > (-0.001) "
                    + " AND (LineEndX - " + Convert.ToString(drNotFound["LineStartX"], CultureInfo.InvariantCulture) + ") < (0.001) "
                    + " AND (LineEndY - " + Convert.ToString(drNotFound["LineStartY"], CultureInfo.InvariantCulture) + ") > (-0.001) "
                    + " AND (LineEndY - " + Convert.ToString(drNotFound["LineStartY"], CultureInfo.InvariantCulture) + ") < (0.001) "
                    + " AND (LineEndZ - " + Convert.ToString(drNotFound["LineStartZ"], CultureInfo.InvariantCulture) + ") > (-0.001) "
                    + " AND (LineEndZ - " + Convert.ToString(drNotFound["LineStartZ"], CultureInfo.InvariantCulture) + ") < (0.001) ";

                DataView dv = new DataView(dtRoomsWalls, filter, "", DataViewRowState.CurrentRows);

                // Data is copied only from a single straight match; zero or several matches leave
                // the row unchanged.
                if (dv.Count == 1 && (dv[0]["CurveType"] as string) == "Autodesk.Revit.DB.Line")
                {
                    drNotFound["WallId"] = dv[0]["WallId"];
                    drNotFound["WallElement"] = dv[0]["WallElement"];
                    drNotFound["WallHeight"] = dv[0]["WallHeight"];
                    drNotFound["RoomId"] = dv[0]["RoomId"];
                    drNotFound["RoomElement"] = dv[0]["RoomElement"];

                    int agaIdNotFound = (int)drNotFound["agaId"];
                    int agaIdFound = (int)dv[0]["agaId"];
                    XYZ pointStart = new XYZ(
                        (double)dv[0]["LineStartX"],
                        (double)dv[0]["LineStartY"],
                        (double)dv[0]["LineStartZ"]);
                    XYZ pointEnd = new XYZ(
                        (double)dv[0]["LineEndX"],
                        (double)dv[0]["LineEndY"],
                        (double)dv[0]["LineEndZ"]);
                    // The copied direction depends on which row comes first in agaId order: a
                    // later row takes the match's start-to-end direction, an earlier one the
                    // reverse. agaId values are unique, so the two never tie.
                    if (agaIdNotFound > agaIdFound)
                    {
                        drNotFound["Vector"] = (pointEnd - pointStart).Normalize();
                    }
                    else if (agaIdNotFound < agaIdFound)
                    {
                        drNotFound["Vector"] = (pointStart - pointEnd).Normalize();
                    }
                }
            }
            // ToTable(true, ...) gives distinct WallId and RoomId pairs of rows bounded by a
            // FamilyInstance, so each group is handled once.
            DataView dvWallHosted = new DataView(dtRoomsWalls, "BoundarySegmentElementTypeName='Autodesk.Revit.DB.FamilyInstance' ", "agaId", DataViewRowState.CurrentRows);
            DataTable dt = dvWallHosted.ToTable(true, new string[] { "WallId", "RoomId" });

            if (dt != null && dt.Rows != null)
            {
                ProgressUtilities.InitCounter(dt.Rows.Count, false);
            }
            foreach (DataRow dr in dt.Rows)
            {
                ProgressUtilities.IncrementProgressCounter(false);
                DataView dvHosted = new DataView(dtRoomsWalls, "WallId=" + dr["WallId"].ToString() + " AND RoomId=" + dr["RoomId"], "agaId", DataViewRowState.CurrentRows);

                if (dvHosted.Count > 0)
                {
                    int count = dvHosted.Count;
                    // Groups of any other size get no Vector. The | on bools evaluates both sides
                    // but gives the same result as ||.
                    if (count == 4 | count == 3)
                    {
                        // Each row takes the direction of the next row in agaId order. With four
                        // rows the last wraps to the first; with three the last takes the previous
                        // row reversed. Example: rows r0 to r3 take the directions of r1, r2, r3
                        // and r0, while rows r0 to r2 take r1, r2 and reversed r1.
                        for (int i = 0; i <= (dvHosted.Count - 1); i++)
                        {
                            Curve c = dvHosted[i]["BoundarySegmentCurve"] as Curve;
                            Curve c2 = null;

                            if (i == (dvHosted.Count - 1))
                            {
                                if (count == 4)
                                {
                                    c2 = dvHosted[0]["BoundarySegmentCurve"] as Curve;
                                }
                                else if (count == 3)
                                {
                                    c2 = dvHosted[i - 1]["BoundarySegmentCurve"] as Curve;
                                    c2 = LineUtils.NewLineBound(c2.GetEndPoint(1), c2.GetEndPoint(0));
                                }
                            }
                            else
                            {
                                c2 = dvHosted[i + 1]["BoundarySegmentCurve"] as Curve;
                            }

                            // Vector is set only when both curves are Lines.
                            if (c is Line && c2 is Line)
                            {
                                Line l = c2 as Line;
                                dvHosted[i]["Vector"] = (l.GetEndPoint(1) - l.GetEndPoint(0)).Normalize();
                            }
                        }
                    }
                }

            }
            // AcceptChanges ends pending edits made through the DataRowViews and marks every row
            // Unchanged, so RowState no longer shows which rows this method changed.
            dtRoomsWalls.AcceptChanges();
        }


        /// <summary>
        /// Schema of the Walls table. Columns given only by name are strings, and id columns are
        /// int. GetRoomsWalls adds BoundarySegmentCurve and BoundarySegmentElementTypeName on top
        /// of these.
        /// </summary>
        public static DataTable GetWallsDTStructure()
        {
            DataTable dt = new DataTable("Walls")
            {
                Columns = {
                    { "agaId", typeof(int) },
                    { "RoomId", typeof(int) },
                    { "RoomElement", typeof(Element) },
                    { "RoomUnboundedHeight", typeof(double) },
                    { "WallId", typeof(int) },
                    { "WallElement", typeof(Element) },
                    { "WallTypeId", typeof(int) },
                    { "WallTypeElement", typeof(Element) },
                    "WallTypeName",
                    "CurveType",
                    { "WallHeight", typeof(double) },
                    { "Length", typeof(double) },
                    { "CalculatingHeigth", typeof(double) },
                    { "CalculatingHeigthDisplay", typeof(double) },
                    { "AreaBrutto", typeof(double) },
                    { "AreaNetto", typeof(double) },
                    { "AreaBruttoDisplay", typeof(double) },
                    { "AreaNettoDisplay", typeof(double) },
                    { "LineStartX", typeof(double) },
                    { "LineStartY", typeof(double) },
                    { "LineStartZ", typeof(double) },
                    { "LineEndX", typeof(double) },
                    { "LineEndY", typeof(double) },
                    { "LineEndZ", typeof(double) },
                    "Material",
                    { "BoundaryCurve", typeof(Autodesk.Revit.DB.Curve) }
                }
            };
            return dt;
        }


        /// <summary>
        /// Schema of the Doors table, cloned for Windows and GenericModels. It is the shape that
        /// GetFamilyInstances, GetCurtainWalls and SetDistance2HostedObject read and write. The
        /// room columns hold Room objects, and the Uid columns hold their UniqueId strings.
        /// </summary>
        public static DataTable GetDoorsDTStructure()
        {
            DataTable dt = new DataTable("Doors")
            {
                Columns = {
                    {"Id", typeof(int)},
                    {"ElementObject", typeof(Element)},
                    "Location",
                    {"LocationPointX", typeof(double)},
                    {"LocationPointY", typeof(double)},
                    {"LocationPointZ", typeof(double)},
                    {"HostId", typeof(int)},
                    {"FromRoom", typeof(Room)},
                    {"ToRoom", typeof(Room)},
                    {"Room", typeof(Room)},
                    "FromRoomUid",
                    "ToRoomUid",
                    "RoomUid"
                }
            };
            return dt;
        }

        /// <summary>
        /// Schema of HostedObjects as SetDistance2HostedObject fills it; Type holds the name of the
        /// source table, such as Doors.
        /// </summary>
        public static DataTable GetHostedObjectsDTStructure()
        {
            DataTable dt = new DataTable("HostedObjects")
            {
                Columns = {
                    { "agaId", typeof(int) },
                    "Type",
                    { "HostId", typeof(int) },
                    { "HostElement", typeof(Element) },
                    { "HostedId", typeof(int) },
                    { "HostedElement", typeof(Element) },
                    { "Distance2Host", typeof(double) },
                    { "Qualified", typeof(bool) },
                    { "QualifiedX", typeof(double) },
                    { "QualifiedY", typeof(double) },
                    { "QualifiedZ", typeof(double) }
                }
            };
            return dt;
        }

        /// <summary>
        /// Schema of RoomCeilings: a room, a ceiling and an offset per row.
        /// </summary>
        public static DataTable GetRoomCeilingsDTStructure()
        {
            DataTable dt = new DataTable("RoomCeilings")
            {
                Columns = {
                    { "RoomId", typeof(int) },
                    { "RoomElement", typeof(Element) },
                    { "CeilingId", typeof(int) },
                    { "CeilingElement", typeof(Element) },
                    { "CeilingOffset", typeof(double) }
                }
            };
            return dt;
        }
    }
}
