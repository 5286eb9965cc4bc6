/*
 * Turns rooms into floor elements. Each room's boundary data is gathered into a DataSet, and each
 * boundary row becomes a line or arc placed at the room face, at the wall centreline or at a set
 * offset into the wall. These curves are collected per room in an AgaRoomsLines object, which
 * closes and de-duplicates them. Each room's curve list is then repaired by endpoint matching and,
 * once its endpoints are all shared, lifted by the floor offset and passed to Floor.Create on a
 * level looked up from the room's level elevation. uiApp must be set before CreateFloors runs and
 * InsertionFloorType before floors are created, since both are read during the run; progress is
 * reported between stages and a user cancel ends the run early.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using AlvoNo.Revit.MenuBuilder;
using AlvoNo.Geometry;
using AlvoNo.Geometry.Extensions;
using AlvoNo.ElementUtils;
using AlvoNo.Utilities;
using AlvoNo.Revit.RAS;
using Autodesk.Revit.DB.Architecture;
using AlvoNo.Revit.RAS.Classes.Area;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.Revit.SmartFloors.Persistance;

namespace AlvoNo.Revit.SmartFloors.FloorCreationManager
{
	/// <summary>
	/// Keeps no state beyond uiApp and InsertionFloorType. CreateFloors is the public entry point,
	/// and every other method is a private helper that either edits a curve list passed by ref or
	/// writes curves into an AgaRoomsLines collection.
	/// </summary>
	public class FloorCreationManager
	{

		#region Properties

		/// <summary>
		/// Supplies the active Document for unit conversion, level lookup and Floor.Create, and the
		/// application's ShortCurveTolerance used when bridging gaps. Must be assigned before
		/// CreateFloors is called.
		/// </summary>
		public UIApplication uiApp { get; set; }

		#endregion

		/// <summary>
		/// Leaves uiApp and InsertionFloorType null; callers set both afterwards.
		/// </summary>
		public FloorCreationManager()
		{
			return;
		}

        /// <summary>
        /// Tags which ends of two lines lie a small gap apart in
        /// TryToCloseBoundaryWithMinimalDistance. The first letter is the end of curve i and the
        /// second the end of curve j, with S for start and E for end, so ES means the end of curve
        /// i lies near the start of curve j.
        /// </summary>
        public enum LenghtenEnds
        {
            None,
            SS,
            EE,
            SE,
            ES,
        }

        /// <summary>
        /// Runs the whole pipeline. It builds the calculation DataSet, fills and annotates its
        /// Walls table from the selected rooms, measures openings when centreline mode is on, then
        /// converts the rows into floors through InsertFloors. selectedRooms is passed by ref to
        /// the table-filling helper, so the caller's list may be replaced there. Results are
        /// appended to createdFloorSet and notInsertedFloorsReasons, which therefore have to be
        /// non-null.
        /// </summary>
        public void CreateFloors(List<Autodesk.Revit.DB.Architecture.Room> selectedRooms, RuleParameterSet parameterSet, ref ElementSet createdFloorSet, ref List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>> notInsertedFloorsReasons)
		{
			DataSet dsCalculation = HelperClass.GetDataSetStructureForCallculation();
			// Later steps read RoomElement, WallElement, BoundarySegmentCurve, the
			// LineStart/LineEnd coordinates, Vector and agaId from each row of this table, so the
			// rows built here and by SetWallData must carry those columns.
			HelperClass.FillDataForRoomsWallsDT(dsCalculation.Tables["Walls"], uiApp, ref selectedRooms);
			ProgressUtilities.SetProgressMargue(false, true);
			HellperClass.SetWallData(uiApp, dsCalculation.Tables["Walls"]);
			ProgressUtilities.SetProgressMargue(false, true);
			// Both flags are read from the rule parameter set by their numeric ids. doCenterline
			// switches on the opening measurement and a nonzero opening width below.
			bool doCenterline = parameterSet.GetValueBoolean((BuiltInParameter)(-1001301));
            bool calculateGravityPosition = parameterSet.GetValueBoolean((BuiltInParameter)(-1001713));

            // Gravity-position calculation is never requested without centreline mode: the flag is
            // forced to false whenever doCenterline is false.
            if (!doCenterline)
			{
				calculateGravityPosition = false;
			}
			// Stays 0 when centreline mode is off. It is handed on as the openingWidth argument of
			// CloseLinesForRoomsAndClearDublicated.
			double openingWidthInterval = 0;

			if (doCenterline)
			{
				// 100 millimetres, converted to API length units.
				openingWidthInterval = UnitsToApiConversionExtensionMethods.DUT_MILLIMETERS_ToApi(100);
				// Doors, windows, generic models and holes are collected, and their distances to
				// each wall segment recorded, only in centreline mode. The returned DataSet
				// replaces the local one.
				dsCalculation = CollectAndSetDistancesToElementsInRooms(selectedRooms, dsCalculation);
				ProgressUtilities.SetProgressMargue(false, true);
			}

			// A cancel here returns before any floor is created, leaving both output collections
			// as the caller passed them.
			if (ProgressUtilities.WasTerminatedByUser())
			{
				return;
			}
			InsertFloors(parameterSet, dsCalculation, ref createdFloorSet, openingWidthInterval, ref notInsertedFloorsReasons, calculateGravityPosition);
		}

		/// <summary>
		/// First insertion stage. It turns every Walls row into an offset boundary curve for its
		/// room, asks AgaRoomsLines to close the curves per room, and hands the resulting
		/// element-to-curves map to the second InsertFloors overload. A row that throws anywhere
		/// inside the loop is dropped, and the loop continues with the next row.
		/// </summary>
		private void InsertFloors(RuleParameterSet parameterSet, DataSet dsCalculation, ref ElementSet createdFloorSet, double openingWidth, ref List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>> notInsertedFloorsReasons, bool calculateGravityPosition)
		{

			bool doCenterlineInterior = parameterSet.GetValueBoolean((BuiltInParameter)(-1006434));
			// The interior offset comes in document length units and is converted to API units.
			// The exterior offset below is handled the same way.
			double viewOffsetInterior = UnitsToApiConversionExtensionMethods.Document_Length_DUT_ToApi(parameterSet.GetValueDouble((BuiltInParameter)(-1012403), 0), uiApp.ActiveUIDocument.Document);
			double maxInteriorWallWidth = viewOffsetInterior * 2;
			bool doCenterlineExterior = parameterSet.GetValueBoolean((BuiltInParameter)(-1006430));
			double viewOffsetExterior = UnitsToApiConversionExtensionMethods.Document_Length_DUT_ToApi(parameterSet.GetValueDouble((BuiltInParameter)(-1018270), 0), uiApp.ActiveUIDocument.Document);
			double maxExteriorWallWidth = viewOffsetExterior * 2;
			// Floor offset, converted the same way and later applied as a vertical shift to every
			// floor curve.
			double offset = parameterSet.GetValueDouble((BuiltInParameter)(-1001951), 0);
			offset = UnitsToApiConversionExtensionMethods.Document_Length_DUT_ToApi(offset, uiApp.ActiveUIDocument.Document);

			//import lines to algoritam
			AgaRoomsLines roomLinesDictionary = new AgaRoomsLines(uiApp);
			// The counter is sized to the row count and advanced once per row, skipped rows
			// included.
			ProgressUtilities.InitCounter(dsCalculation.Tables["Walls"].Rows.Count);

			foreach (System.Data.DataRow dr in dsCalculation.Tables["Walls"].Rows)
			{
				try
				{

					ProgressUtilities.IncrementProgressCounter();
					Autodesk.Revit.DB.Architecture.Room tmpRoom = dr["RoomElement"] as Autodesk.Revit.DB.Architecture.Room;
					// Rooms whose Area is within 0.001 of zero produce no curves. If RoomElement
					// is not a Room, tmpRoom is null, the Area access throws, and the catch drops
					// the row.
					if (Math.Abs(tmpRoom.Area) < 0.001)
					{
						continue;
					}
					Autodesk.Revit.DB.Wall tmpWall = null;

					// WallElement may be DBNull or an element that is not a Wall. In both cases
					// tmpWall stays null and the row is treated as having no wall.
					if (!(dr["WallElement"] is System.DBNull))
					{
						Autodesk.Revit.DB.Element tmp = dr["WallElement"] as Autodesk.Revit.DB.Element;
						if (tmp is Autodesk.Revit.DB.Wall)
						{
							tmpWall = tmp as Autodesk.Revit.DB.Wall;
						}
					}
					Autodesk.Revit.DB.Curve tmpLine = dr["BoundarySegmentCurve"] as Autodesk.Revit.DB.Curve;
					// The curve type picks the handling: lines are offset by ProceedLine, arcs by
					// ProceedArc, and any other curve is stored as it is.
					if (tmpLine is Autodesk.Revit.DB.Line)
					{
						XYZ startOfLine = new XYZ((double)dr["LineStartX"], (double)dr["LineStartY"], (double)dr["LineStartZ"]);
						XYZ endOfLine = new XYZ((double)dr["LineEndX"], (double)dr["LineEndY"], (double)dr["LineEndZ"]);
						LineUtils.NewLineBound(startOfLine, endOfLine);
						// Without a wall, only the interior offset and the interior centreline
						// flag matter. With a wall, the wall type's function decides between the
						// interior and exterior settings.
						if (tmpWall == null)
						{
							ProceedLine(dr, roomLinesDictionary, viewOffsetInterior, doCenterlineInterior);
						}
						else
						{
							ProceedLine(dr, roomLinesDictionary, maxInteriorWallWidth, viewOffsetInterior, doCenterlineInterior, maxExteriorWallWidth, viewOffsetExterior, doCenterlineExterior);
						}
					}
					else if (tmpLine is Autodesk.Revit.DB.Arc)
					{
						// Arcs go to ProceedArc whether or not a wall is set, because that method
						// itself adds the unchanged arc when there is no wall.
						ProceedArc(dr, roomLinesDictionary, maxInteriorWallWidth, viewOffsetInterior, doCenterlineInterior, maxExteriorWallWidth, viewOffsetExterior, doCenterlineExterior);
					}
					else
					{
						// Curves other than lines and arcs are stored unshifted, together with
						// whatever tmpWall holds.
						roomLinesDictionary.Add(tmpRoom, tmpLine, tmpWall, (int)dr["agaId"]);
					}
				}
				catch (Exception ex)
				{

				}
			}
			// A cancel after the conversion loop skips both the closing step and floor creation.
			if (ProgressUtilities.WasTerminatedByUser())
			{
				return;
			}
			ProgressUtilities.SetProgressMargue(false, true);
			// Produces one curve list per element. The second overload treats each key as the room
			// that owns the floor; dsCalculation is passed by ref into the closing step.
			var roomClosedLinesDictionary = roomLinesDictionary.CloseLinesForRoomsAndClearDublicated(openingWidth, ref dsCalculation, calculateGravityPosition);
			//from points to floors
			if (roomClosedLinesDictionary != null && roomClosedLinesDictionary.Count > 0)
			{
				// Called only when at least one element received curves.
				InsertFloors(parameterSet, ref createdFloorSet, roomClosedLinesDictionary, offset, ref notInsertedFloorsReasons);
			}
		}

		/// <summary>
		/// Second stage. For each element-curves pair, it decides whether the list can form a floor
		/// profile, repairs it where possible, lifts it by offset and creates the floor. Lists of
		/// three curves or fewer are used only when already closed, and they skip the gap-closing
		/// passes; longer lists go through removal of doubled segments and up to two gap-closing
		/// passes. A null list, or a short list that is open, is passed over without a reason
		/// entry.
		/// </summary>
		private void InsertFloors(RuleParameterSet parameterSet, ref ElementSet createdFloorSet, Dictionary<Element, List<Curve>> roomClosedLinesDictionary, double offset, ref List<Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>> notInsertedFloorsReasons)
		{
			ProgressUtilities.SetStatus(Ac.Mui.Localization.GetString("messageInsertingFloors"));
			if (roomClosedLinesDictionary != null)
			{
				// One progress step per element in the map.
				ProgressUtilities.InitCounter(roomClosedLinesDictionary.Count);
			}
			foreach (var roomCurvesPair in roomClosedLinesDictionary)
			{
				// A cancel stops before the next element, keeping the floors already created.
				if (ProgressUtilities.WasTerminatedByUser())
				{
					return;
				}
				bool dontRebuild = false;
				// Example: three lines forming a triangle whose endpoints are all shared pass this
				// check and set dontRebuild. A single open line does not, and its pair is passed
				// over.
				if (roomCurvesPair.Value != null && roomCurvesPair.Value.Count <= 3)
				{
					if (CheckIfLoopIsClosed(roomCurvesPair.Value))
					{
						dontRebuild = true;
					}
				}
                if ((roomCurvesPair.Value != null && roomCurvesPair.Value.Count > 3) || dontRebuild)
                {
                    // originalCurves starts as the same list object as the map value. In-place
                    // edits by the closing passes therefore change the map's list too, until a
                    // call hands back a different list.
                    List<Curve> originalCurves = roomCurvesPair.Value;
                    // Runs for dontRebuild lists as well, and may hand back a shorter list.
                    RemoveRedundantSameLines(ref originalCurves);
                    if (!dontRebuild)
                    {
                        // The first closure test uses the shared CurveUtils check with the
                        // document and a 0.0001 tolerance. The repair passes run only when it
                        // fails.
                        if (!CurveUtils.CheckIfLoopIsClosed(originalCurves, uiApp.ActiveUIDocument.Document, 0.0001))
                        {
                            // Bridges free ends with new lines, or merges parallel pairs whose
                            // ends nearly touch.
                            TryToCloseBoubdary(ref originalCurves);
                            if (!CurveUtils.CheckIfLoopIsClosed(originalCurves, (Document)null, 0.0001))
                            {
                                // Last attempt: extends pairs of lines whose ends are a hairline
                                // gap apart until they meet at their intersection.
                                TryToCloseBoundaryWithMinimalDistance(ref originalCurves);
                            }
                            // The final verdict comes from this class's endpoint-sharing check. A
                            // failure records FloorProfileNotClosed for the room and moves to the
                            // next pair without advancing the progress counter.
                            if (!CheckIfLoopIsClosed(originalCurves))
                            {
                                notInsertedFloorsReasons.Add(new Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>(roomCurvesPair.Key,
                                FloorInsertionConfiguration.FloorInsertionError.FloorProfileNotClosed));
                                continue;
                            }
                        }
                    }
                    // The list returned here is the one that gets lifted into offsetedLines.
                    originalCurves = CurveArrayUtils.GetContinuosLinesFromCurveList(originalCurves);

                    List<Curve> offsetedLines = new List<Curve>();
                    foreach (Curve l in originalCurves)
                    {
                        // Every curve is copied and lifted by offset, so an arc keeps its
                        // curved shape.
                        offsetedLines.Add(l.CreateTransformed(Transform.CreateTranslation(new XYZ(0, 0, offset))));
                    }

                    // When repair changed the curve count, originalCurves reverts to the map's
                    // list only for the size test below; the floor itself is still built from
                    // offsetedLines. Example: five map curves repaired down to three are tested as
                    // five, so they pass.
                    if (originalCurves.Count != roomCurvesPair.Value.Count)
                    {
                        originalCurves = roomCurvesPair.Value;
                    }

                    if (originalCurves.Count > 3 || dontRebuild)
                    {
                        // The CurveArray keeps the order of offsetedLines and is turned into a
                        // list of curve loops for Floor.Create.
                        CurveArray loop = new CurveArray();
                        foreach (Curve l in offsetedLines)
                        {
                            loop.Append(l);
                        }
                        try
                        {
                            // If the room has no level, or no level is found from its elevation,
                            // LevelNotFound is recorded.
                            if (LevelUtils.Level(roomCurvesPair.Key) != null)
                            {
                                Level level = LevelUtils.GetLevelByElevationOrNearest(LevelUtils.Level(roomCurvesPair.Key).Elevation, false, uiApp.ActiveUIDocument.Document, null, false, false);

                                if (level != null)
                                {
                                    // Any exception while creating the floor, including one caused
                                    // by a null InsertionFloorType, is caught below. The room is
                                    // then left with neither a floor nor a reason entry.
                                    Floor floor = Floor.Create(uiApp.ActiveUIDocument.Document, CurveExtensions.ToCurveLoopList(loop), this.InsertionFloorType.Id, level.Id);
                                    if (floor != null)
                                    {
                                        createdFloorSet.Insert(floor);
                                        // Only floors that were actually created are stored, and
                                        // each is linked to its room together with the rule
                                        // parameters.
                                        SmartFloorsInsertionData.InitPersistanceForFloorAndRoom(floor, roomCurvesPair.Key, parameterSet);
                                    }
                                }
                                else
                                {
                                    notInsertedFloorsReasons.Add(new Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>(roomCurvesPair.Key,
                                    FloorInsertionConfiguration.FloorInsertionError.LevelNotFound));
                                }

                            }
                            else
                            {
                                notInsertedFloorsReasons.Add(new Tuple<Element, FloorInsertionConfiguration.FloorInsertionError>(roomCurvesPair.Key,
                                FloorInsertionConfiguration.FloorInsertionError.LevelNotFound));
                            }

                        }
                        catch { }
                    }
                }
                // Reached by every pair except those rejected with FloorProfileNotClosed.
                ProgressUtilities.IncrementProgressCounter();
				if (ProgressUtilities.WasTerminatedByUser())
				{
					return;
				}

			}
		}

		/// <summary>
		/// Floor type used for every created floor. It is null until a caller assigns it, and it
		/// must be set before the second InsertFloors stage runs.
		/// </summary>
		public FloorType InsertionFloorType = null;

		/// <summary>
		/// Closes hairline gaps by extending two lines to their common intersection. Every ordered
		/// pair of curves is compared by their four endpoint distances. A distance above 0.00001
		/// but below 0.002 counts as a gap: both lines are made unbound and intersected, and each
		/// is lengthened to the intersection in place. After each successful fix the scan restarts
		/// from the first curve. Any exception ends the pass and keeps the changes made so far.
		/// </summary>
		private void TryToCloseBoundaryWithMinimalDistance(ref List<Curve> curves)
		{
            //this version tries to close boundary by lenghtening some lines
			try
			{
                LenghtenEnds endToLenghten = LenghtenEnds.None;
                for (int i = 0; i < curves.Count; i++)
                {
                    XYZ firstPoint = CurveUtils.GetEndPoint(curves[i], 0);
                    XYZ secondPoint = CurveUtils.GetEndPoint(curves[i], 1);
                    for (int j = 0; j < curves.Count; j++)
                    {
                        // Reset for each j, so each pair is judged only on its own distances.
                        endToLenghten = LenghtenEnds.None;
                        if (i != j)
                        {
                            XYZ firstPointSecond = CurveUtils.GetEndPoint(curves[j], 0);
                            XYZ secondPointSecond = CurveUtils.GetEndPoint(curves[j], 1);
                            var d1 = firstPoint.DistanceTo(firstPointSecond);
                            var d2 = firstPoint.DistanceTo(secondPointSecond);
                            var d3 = secondPoint.DistanceTo(firstPointSecond);
                            var d4 = secondPoint.DistanceTo(secondPointSecond);
                            // Example: ends 0.0015 apart fall inside the band and trigger an
                            // extension. Ends 0.000005 apart count as already joined, and ends
                            // 0.003 apart are left alone.
                            if (d1 > 0.00001 && d1 < 0.002)
                            {
                                endToLenghten = LenghtenEnds.SS;
                            }
                            if (d2 > 0.00001 && d2 < 0.002)
                            {

                                endToLenghten = LenghtenEnds.SE;
                            }
                            if (d3 > 0.00001 && d3 < 0.002)
                            {
                                endToLenghten = LenghtenEnds.ES;
                            }
                            if (d4 > 0.00001 && d4 < 0.002)
                            {
                                endToLenghten = LenghtenEnds.EE;
                            }
                            if (endToLenghten != LenghtenEnds.None)
                            {
                                var lineFirst = (curves[i] as Line).MakeLineUnbound();
                                var lineSecond = (curves[j] as Line).MakeLineUnbound();
                                var intersection = lineFirst.GetLinesIntersectionPoint(lineSecond);
                                // When no intersection point comes back, the pair stays as it is
                                // and the scan moves on.
                                if (intersection != null)
                                {
                                    curves[i] = (curves[i] as Line).LengthenLineToPoint(intersection);
                                    curves[j] = (curves[j] as Line).LengthenLineToPoint(intersection);
                                    // Set to -1 so the loop increment brings i back to 0,
                                    // rescanning the changed list.
                                    i = -1;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
			catch { }
		}

        /// <summary>
        /// Bridges the open ends of a curve list. Each curve is classed by whether its start and
        /// end touch another curve's endpoint within 0.0001. Curves touching at both ends are left
        /// alone, curves with one free end are recorded with that end's index, and curves touching
        /// at neither end are recorded as isolated. Free ends are then paired greedily by nearest
        /// distance and bridged, and the additions are written back only when the counts fit one of
        /// two patterns. Any exception is caught and ends the method.
        /// </summary>
        private void TryToCloseBoubdary(ref List<Curve> curves)
        {
            try
            {
                //creating a dictionaly of curves
                Dictionary<int, Curve> unprocessed = new Dictionary<int, Curve>();
                for (int i = 0; i < curves.Count; i++)
                {
                    // Keys are positions in the incoming list, so later lookups by key always
                    // reach the original curve, even after new lines are built.
                    unprocessed.Add(i, curves[i]);
                }

                //creating a dictionaly for end points to line dictionaly
                Dictionary<int, int> linesWithPointsToConnect = new Dictionary<int, int>();
                List<int> pointless = new List<int>();
                List<int> linked = new List<int>();
                List<Curve> newLines = new List<Curve>();

                foreach (var item in unprocessed)
                {
                    bool hasStartPointConnnedtedWithAngle = false;
                    bool hasEndpointWithAngle = false;

                    var startPoint = CurveUtils.GetEndPoint(item.Value, 0);
                    var endPoint = CurveUtils.GetEndPoint(item.Value, 1);

                    //get points which has another connection on angle
                    foreach (var testItem in unprocessed)
                    {
                        if (testItem.Key != item.Key)
                        {
                            var sp = CurveUtils.GetEndPoint(testItem.Value, 0);
                            var ep = CurveUtils.GetEndPoint(testItem.Value, 1);
                            if (startPoint.DistanceTo(sp) < 0.0001 || startPoint.DistanceTo(ep) < 0.0001)
                            {
                                hasStartPointConnnedtedWithAngle = true;
                            }
                            if (endPoint.DistanceTo(sp) < 0.0001 || endPoint.DistanceTo(ep) < 0.0001)
                            {
                                hasEndpointWithAngle = true;
                            }
                        }
                    }
                    // The three alternatives together mean "not both ends connected".
                    if (hasStartPointConnnedtedWithAngle && !hasEndpointWithAngle || !hasStartPointConnnedtedWithAngle && hasEndpointWithAngle || !hasStartPointConnnedtedWithAngle && !hasEndpointWithAngle)
                    {
                        if (!hasStartPointConnnedtedWithAngle && !hasEndpointWithAngle)
                        {
                            pointless.Add(item.Key);
                        }
                        else
                        {
                            // The stored value is the free end: a connected start means the end,
                            // index 1, is free. Example: a line whose start meets a neighbour but
                            // whose end touches nothing is stored with 1.
                            linesWithPointsToConnect.Add(item.Key, (hasStartPointConnnedtedWithAngle ? 1 : 0));
                        }
                    }
                }

                List<Curve> curvesToRemove = new List<Curve>();
                //connect hanging points
                foreach (var item in linesWithPointsToConnect)
                {
                    // Each free end takes part in at most one pairing, whether as the searcher or
                    // as the partner found.
                    if (!linked.Contains(item.Key))
                    {
                        XYZ pointToLinkItem = CurveUtils.GetEndPoint(unprocessed[item.Key], item.Value);
                        var distance = double.MaxValue;
                        var lineToLink = -1;
                        XYZ pointToLinkNeighbour = null;
                        foreach (var testItem in linesWithPointsToConnect)
                        {
                            if (!linked.Contains(testItem.Key) && item.Key != testItem.Key)
                            {
                                XYZ pointneighbou = CurveUtils.GetEndPoint(unprocessed[testItem.Key], testItem.Value);
                                var withPoint = pointneighbou.DistanceTo(pointToLinkItem);

                                // The nearest unlinked free end of another curve wins; on a tie
                                // the first one found is kept.
                                if (withPoint < distance)
                                {
                                    distance = withPoint;
                                    lineToLink = testItem.Key;
                                    pointToLinkNeighbour = pointneighbou;
                                }
                            }
                        }
                        if (lineToLink > -1 && pointToLinkNeighbour != null)
                        {
                            linked.Add(lineToLink);
                            linked.Add(item.Key);
                            // A gap shorter than the application's ShortCurveTolerance is too
                            // short for a bridging line. If both curves are parallel lines
                            // (tolerance 0.01), they are merged into one line running between
                            // their connected ends, and both originals are marked for removal.
                            // Non-parallel curves with such a gap get nothing.
                            if (pointToLinkItem.DistanceTo(pointToLinkNeighbour) < uiApp.Application.ShortCurveTolerance)
                            {
                                if (unprocessed[item.Key] is Line && unprocessed[lineToLink] is Line && unprocessed[item.Key].AreParallel(unprocessed[lineToLink], 0.01))
                                {
                                    // Flips item.Value to reach the connected end of each curve.
                                    var pointStart = CurveUtils.GetEndPoint(unprocessed[item.Key], item.Value == 0 ? 1 : 0);
                                    var pointEnd = CurveUtils.GetEndPoint(unprocessed[lineToLink], linesWithPointsToConnect[lineToLink] == 0 ? 1 : 0);
                                    newLines.Add(LineUtils.NewLineBound(pointStart, pointEnd));
                                    curvesToRemove.Add(unprocessed[item.Key]);
                                    curvesToRemove.Add(unprocessed[lineToLink]);
                                }
                            }
                            else
                            {
                                // For a larger gap, the two free ends are joined by a new line.
                                newLines.Add(LineUtils.NewLineBound(pointToLinkItem, pointToLinkNeighbour));
                            }
                        }
                    }
                }
                // First pattern: no isolated curves, an even number of free ends, and at least one
                // new line. Curves marked for removal are matched against the list in either
                // direction within 0.0001.
                if (pointless.Count == 0 && linesWithPointsToConnect.Count % 2 == 0 && newLines != null && newLines.Count > 0)
                {
                    if (!CollectionUtils.IsNullOrEmptyIList(curvesToRemove))
                    {
                        curves.RemoveAll(x => curvesToRemove.Any(y => x.AreEqualInAnyDirection(y, 0.0001)));
                    }
                    curves.AddRange(newLines);
                }
                else if (pointless.Count > 0 && linesWithPointsToConnect.Count > 0 && (linesWithPointsToConnect.Count - pointless.Count) == 1)
                {
                    //trying to link dangling lines - connect point projections on both ends


                    newLines = new List<Curve>();
                    // This branch runs when isolated curves exist and free ends outnumber them by
                    // exactly one, for example one isolated curve and two free ends. The bridges
                    // found here replace those from the pairing above.
                    foreach (int i in pointless)
                    {
                        XYZ pp0 = CurveUtils.GetEndPoint(unprocessed[i], 0);
                        XYZ pp1 = CurveUtils.GetEndPoint(unprocessed[i], 1);
                        XYZ new0 = null;
                        double distance0 = double.MaxValue;
                        XYZ new1 = null;
                        double distance1 = double.MaxValue;
                        foreach (var item in linesWithPointsToConnect)
                        {
                            XYZ projection = CurveUtils.GetEndPoint(unprocessed[item.Key], item.Value);
                            // A free end qualifies for an endpoint of the isolated curve when
                            // exactly one of the two endpoints projects perpendicularly onto the
                            // free-ended line, and that projection lies within 0.001 of the free
                            // end. The nearest qualifying free end per endpoint is kept.
                            XYZ prwojFirst = ProjectionUtils.GetPointProjectedPerpendicular(unprocessed[item.Key] as Line, pp0);
                            XYZ prwojSecond = ProjectionUtils.GetPointProjectedPerpendicular(unprocessed[item.Key] as Line, pp1);
                            if ((prwojFirst != null && prwojSecond == null) || (prwojFirst == null && prwojSecond != null))
                            {
                                if (prwojFirst != null && projection.DistanceTo(pp0) < distance0)
                                {
                                    if (prwojFirst.DistanceTo(projection) < 0.001)
                                    {
                                        new0 = projection;
                                        distance0 = projection.DistanceTo(pp0);
                                    }
                                }
                                else if (prwojSecond != null && projection.DistanceTo(pp1) < distance1)
                                {
                                    if (prwojSecond.DistanceTo(projection) < 0.001)
                                    {
                                        new1 = projection;
                                        distance1 = projection.DistanceTo(pp1);
                                    }
                                }
                            }
                        }
                        // Bridging lines are added only when both endpoints of the isolated curve
                        // found a partner.
                        if (new0 != null && new1 != null)
                        {
                            newLines.Add(LineUtils.NewLineBound(pp0, new0));
                            newLines.Add(LineUtils.NewLineBound(pp1, new1));
                        }
                    }
                    // Example: one isolated curve bridged at both ends gives two lines, and 2 % 1
                    // is 0, so they are added. The isolated curve itself stays in the list.
                    if (newLines != null && newLines.Count % pointless.Count == 0)
                    {
                        curves.AddRange(newLines);
                    }
                }

            }
            catch { }
        }

		/// <summary>
		/// Merges overlapping lines at a dead end. For a curve with exactly one connected end,
		/// every other curve touching that connected end is collected. When there are exactly two
		/// and their lengths differ, the current curve and the longer one are removed, and the
		/// shorter is replaced by a line covering the part of the longer one that it does not
		/// overlap. A curve that was removed or rewritten is not taken up again as the current
		/// curve.
		/// </summary>
		private void CheckIfLinesOverlapAndInOverlapingLinesThirdLineInOneEndIsEmpty(ref List<Curve> curves)
		{
			Dictionary<int, Curve> curvesEnumerable = new Dictionary<int, Curve>();
			for (int i = 0; i < curves.Count; i++)
			{
				curvesEnumerable.Add(i, curves[i]);
			}

			List<int> removeItems = new List<int>();
			List<int> processed = new List<int>();

			foreach (var item in curvesEnumerable)
			{
				if (!removeItems.Contains(item.Key) && !processed.Contains(item.Key))
				{
					var firstPoint = CurveUtils.GetEndPoint(item.Value, 0);
					var secondPoint = CurveUtils.GetEndPoint(item.Value, 1);

					bool first = false;
					bool second = false;

					//get points which has another connection
					foreach (var testItem in curvesEnumerable)
					{
						if (testItem.Key != item.Key && !removeItems.Contains(testItem.Key) && !processed.Contains(testItem.Key))
						{
							var sp = CurveUtils.GetEndPoint(testItem.Value, 0);
							var ep = CurveUtils.GetEndPoint(testItem.Value, 1);
							if (firstPoint.DistanceTo(sp) < 0.0001 || firstPoint.DistanceTo(ep) < 0.0001)
							{
								first = true;
							}
							if (secondPoint.DistanceTo(sp) < 0.0001 || secondPoint.DistanceTo(ep) < 0.0001)
							{
								second = true;
							}
						}
					}

					// Only curves with exactly one connected end are examined. overlapingPoint is
					// that connected end.
					if ((first && !second) || (second && !first))
					{
						Autodesk.Revit.DB.XYZ overlapingPoint = null;
						if (first)
						{
							overlapingPoint = firstPoint;
						}
						else if (second)
						{
							overlapingPoint = secondPoint;
						}

						// Removed or rewritten curves are also counted here, so the count of two
						// includes every curve touching the point.
						List<int> areEqualLinesKeys = new List<int>();
						foreach (var testItem in curvesEnumerable)
						{
							if (testItem.Key != item.Key)
							{
								var sp = CurveUtils.GetEndPoint(testItem.Value, 0);
								var ep = CurveUtils.GetEndPoint(testItem.Value, 1);
								if (overlapingPoint.DistanceTo(sp) < 0.0001 || overlapingPoint.DistanceTo(ep) < 0.0001)
								{
									areEqualLinesKeys.Add(testItem.Key);
								}
							}
						}

						if (areEqualLinesKeys != null
							&& areEqualLinesKeys.Count == 2
							&& (curvesEnumerable[areEqualLinesKeys[0]].ApproximateLength > curvesEnumerable[areEqualLinesKeys[1]].ApproximateLength ||
							curvesEnumerable[areEqualLinesKeys[0]].ApproximateLength < curvesEnumerable[areEqualLinesKeys[1]].ApproximateLength))
						{
							var s1 = CurveUtils.GetEndPoint(curvesEnumerable[areEqualLinesKeys[0]], 0);
							var e1 = CurveUtils.GetEndPoint(curvesEnumerable[areEqualLinesKeys[0]], 1);
							var s2 = CurveUtils.GetEndPoint(curvesEnumerable[areEqualLinesKeys[1]], 0);
							var e2 = CurveUtils.GetEndPoint(curvesEnumerable[areEqualLinesKeys[1]], 1);
							Autodesk.Revit.DB.XYZ newArgS = null;
							Autodesk.Revit.DB.XYZ newArgE = null;
							// Example: a shorter line from (0,0,0) to (1,0,0) and a longer one
							// from (0,0,0) to (3,0,0) give a new line from (3,0,0) to (1,0,0).
							GetNewStartEndPoints(curvesEnumerable, areEqualLinesKeys, s1, e1, s2, e2, ref newArgS, ref newArgE);
							if (newArgS != null && newArgE != null)
							{
								removeItems.Add(item.Key);

								//try not to curte
								if (curvesEnumerable[areEqualLinesKeys[0]].ApproximateLength > curvesEnumerable[areEqualLinesKeys[1]].ApproximateLength)
								{
									// The longer curve is dropped and the shorter takes the new
									// geometry; the mirrored branch below handles the opposite
									// length order.
									removeItems.Add(areEqualLinesKeys[0]);
									processed.Add(areEqualLinesKeys[1]);
									curvesEnumerable[areEqualLinesKeys[1]] = LineUtils.NewLineBound(newArgS, newArgE);
								}
								else if (curvesEnumerable[areEqualLinesKeys[0]].ApproximateLength < curvesEnumerable[areEqualLinesKeys[1]].ApproximateLength)
								{
									removeItems.Add(areEqualLinesKeys[1]);
									processed.Add(areEqualLinesKeys[0]);
									curvesEnumerable[areEqualLinesKeys[0]] = LineUtils.NewLineBound(newArgS, newArgE);
								}
							}
						}
					}
				}
			}
			if (removeItems != null && removeItems.Count > 0)
			{
				foreach (var item in removeItems)
				{
					curvesEnumerable.Remove(item);
				}
			}
			// Every rewrite comes with two removals, so the count always differs whenever anything
			// changed, and the list is then rebuilt from the remaining values.
			if (curvesEnumerable.Count != curves.Count)
			{
				curves = curvesEnumerable.Values.ToList();
			}
		}

		/// <summary>
		/// Given two curves that share an endpoint within 0.0001, sets nS to the far end of the
		/// longer curve and nE to the far end of the shorter one, so nS to nE spans the stretch of
		/// the longer curve not covered by the shorter. s1 and e1 belong to lines[0], s2 and e2 to
		/// lines[1]. Equal lengths, or no shared endpoint, leave nS and nE unchanged.
		/// </summary>
		private static void GetNewStartEndPoints(Dictionary<int, Curve> curveDic, List<int> lines, XYZ s1, XYZ e1, XYZ s2, XYZ e2, ref XYZ nS, ref XYZ nE)
		{
			if (curveDic[lines[0]].ApproximateLength < curveDic[lines[1]].ApproximateLength)
			{
				if (s1.DistanceTo(s2) < 0.0001 || s1.DistanceTo(e2) < 0.0001)
				{
					if (s1.DistanceTo(s2) < 0.0001)
					{
						nS = e2;
						nE = e1;
					}
					else if (s1.DistanceTo(e2) < 0.0001)
					{
						nS = s2;
						nE = e1;
					}
				}
				else if (e1.DistanceTo(s2) < 0.0001 || e1.DistanceTo(e2) < 0.0001)
				{
					if (e1.DistanceTo(s2) < 0.0001)
					{
						nS = e2;
						nE = s1;
					}
					else if (e1.DistanceTo(e2) < 0.0001)
					{
						nS = s2;
						nE = s1;
					}
				}
			}
			else if (curveDic[lines[0]].ApproximateLength > curveDic[lines[1]].ApproximateLength)
			{
				if (s2.DistanceTo(s1) < 0.0001 || s2.DistanceTo(e1) < 0.0001)
				{
					if (s2.DistanceTo(s1) < 0.0001)
					{
						nS = e1;
						nE = e2;
					}
					else if (s2.DistanceTo(e1) < 0.0001)
					{
						nS = s1;
						nE = e2;
					}
				}
				else if (e2.DistanceTo(s1) < 0.0001 || e2.DistanceTo(e1) < 0.0001)
				{
					if (e2.DistanceTo(s1) < 0.0001)
					{
						nS = e1;
						nE = s2;
					}
					else if (e2.DistanceTo(e1) < 0.0001)
					{
						nS = s1;
						nE = s2;
					}
				}
			}
		}

		/// <summary>
		/// Removes a doubled segment, meaning two curves whose endpoints coincide pairwise within
		/// 0.0001 in either direction, when the curves around it match one of two patterns. Null
		/// entries are left out, so the list is rebuilt even if only nulls were dropped. Every
		/// other remaining curve that touches any of the pair's four endpoints counts as a
		/// neighbour.
		/// </summary>
		private void RemoveRedundantSameLines(ref List<Curve> curves)
		{
			//creating a dictionaly of curves
			Dictionary<int, Curve> unprocessed = new Dictionary<int, Curve>();
			for (int i = 0; i < curves.Count; i++)
			{
				if (curves[i] != null)
				{
					unprocessed.Add(i, curves[i]);
				}
			}

			List<int> removeItems = new List<int>();
			foreach (var item in unprocessed)
			{
				if (!removeItems.Contains(item.Key))
				{
					var firstPoint = CurveUtils.GetEndPoint(item.Value, 0);
					var secondPoint = CurveUtils.GetEndPoint(item.Value, 1);

					//get points which has another connection
					foreach (var testItem in unprocessed)
					{
						if (testItem.Key != item.Key && !removeItems.Contains(testItem.Key))
						{
							var sp = CurveUtils.GetEndPoint(testItem.Value, 0);
							var ep = CurveUtils.GetEndPoint(testItem.Value, 1);
							if (firstPoint.DistanceTo(sp) < 0.0001 || firstPoint.DistanceTo(ep) < 0.0001)
							{
								// Both endpoints match, so item and testItem join the same two
								// points.
								if (secondPoint.DistanceTo(sp) < 0.0001 || secondPoint.DistanceTo(ep) < 0.0001)
								{
									List<int> neighbourLinesKeys = new List<int>();
									foreach (var testItem1 in unprocessed)
									{
										if (testItem1.Key != item.Key && testItem1.Key != testItem.Key && !removeItems.Contains(testItem1.Key))
										{
											var sp1 = CurveUtils.GetEndPoint(testItem1.Value, 0);
											var ep1 = CurveUtils.GetEndPoint(testItem1.Value, 1);
											if (firstPoint.DistanceTo(sp1) < 0.0001 || firstPoint.DistanceTo(ep1) < 0.0001 ||
												secondPoint.DistanceTo(sp1) < 0.0001 || secondPoint.DistanceTo(ep1) < 0.0001 ||
												sp.DistanceTo(sp1) < 0.0001 || sp.DistanceTo(ep1) < 0.0001 ||
												ep.DistanceTo(sp1) < 0.0001 || ep.DistanceTo(ep1) < 0.0001)
											{
												if (!neighbourLinesKeys.Contains(testItem1.Key))
												{
													neighbourLinesKeys.Add(testItem1.Key);
												}
											}
										}
									}

									// Example: a doubled line whose ends meet neighbours A and B,
									// where A and B also meet each other, is removed as a pair.
									if (neighbourLinesKeys != null && neighbourLinesKeys.Count == 2)
									{
										var s1 = CurveUtils.GetEndPoint(unprocessed[neighbourLinesKeys[0]], 0);
										var e1 = CurveUtils.GetEndPoint(unprocessed[neighbourLinesKeys[0]], 1);
										var s2 = CurveUtils.GetEndPoint(unprocessed[neighbourLinesKeys[1]], 0);
										var e2 = CurveUtils.GetEndPoint(unprocessed[neighbourLinesKeys[1]], 1);
										if (s1.DistanceTo(s2) < 0.0001 || s1.DistanceTo(e2) < 0.0001 ||
											e1.DistanceTo(s2) < 0.0001 || e1.DistanceTo(e2) < 0.0001)
										{
											removeItems.Add(item.Key);
											removeItems.Add(testItem.Key);
										}
									}
									else if (neighbourLinesKeys != null && neighbourLinesKeys.Count == 3)
									{
										// If no neighbour has exactly one connected end,
										// pointOutside stays -1 and the first two neighbours are
										// compared. Removing key -1 later has no effect.
										int pointOutside = -1;
										foreach (int n in neighbourLinesKeys)
										{
											var cS = CurveUtils.GetEndPoint(unprocessed[n], 0);
											var cE = CurveUtils.GetEndPoint(unprocessed[n], 1);
											bool oS = false;
											bool oE = false;
											foreach (var kv in unprocessed)
											{
												if (n != kv.Key)
												{
													var cs = CurveUtils.GetEndPoint(kv.Value, 0);
													var ce = CurveUtils.GetEndPoint(kv.Value, 1);
													if (cS.DistanceTo(cs) < 0.0001 || cS.DistanceTo(ce) < 0.0001)
													{
														oS = true;
													}
													if (cE.DistanceTo(cs) < 0.0001 || cE.DistanceTo(ce) < 0.0001)
													{
														oE = true;
													}
												}
											}
											// The first neighbour with exactly one connected end
											// is set aside and marked for removal with the pair,
											// provided the other two meet.
											if ((!oS && oE) || (oS && !oE))
											{
												pointOutside = n;
												neighbourLinesKeys.Remove(n);
												break;
											}
										}
										var s1 = CurveUtils.GetEndPoint(unprocessed[neighbourLinesKeys[0]], 0);
										var e1 = CurveUtils.GetEndPoint(unprocessed[neighbourLinesKeys[0]], 1);
										var s2 = CurveUtils.GetEndPoint(unprocessed[neighbourLinesKeys[1]], 0);
										var e2 = CurveUtils.GetEndPoint(unprocessed[neighbourLinesKeys[1]], 1);
										if (s1.DistanceTo(s2) < 0.0001 || s1.DistanceTo(e2) < 0.0001 ||
											e1.DistanceTo(s2) < 0.0001 || e1.DistanceTo(e2) < 0.0001)
										{
											removeItems.Add(item.Key);
											removeItems.Add(testItem.Key);
											removeItems.Add(pointOutside);
										}
									}
								}
							}
						}
					}
				}
			}
			if (removeItems != null && removeItems.Count > 0)
			{
				// Removal happens only when the number of marked keys is a multiple of 2 or 3.
				// Example: one pair plus one triple gives 5 keys and nothing is removed, while two
				// pairs give 4 keys and both pairs are removed.
				if (removeItems.Count % 2 == 0 || removeItems.Count % 3 == 0)
				{
					foreach (var item in removeItems)
					{
						unprocessed.Remove(item);
					}
				}
			}
			if (unprocessed.Count != curves.Count)
			{
				curves = unprocessed.Values.ToList();
			}
		}

		/// <summary>
		/// Returns true when each non-null curve has both endpoints within 0.0001 of an endpoint of
		/// some other curve. Only shared endpoints are checked, so two separate closed loops also
		/// count as closed, and an empty list returns true. A curve whose check throws is neither
		/// grouped nor ungrouped, so it cannot make the result false.
		/// </summary>
		private bool CheckIfLoopIsClosed(List<Curve> curves)
		{
			bool isClosed = true;
			//creating a dictionaly of curves
			Dictionary<int, Curve> unprocessed = new Dictionary<int, Curve>();
			for (int i = 0; i < curves.Count; i++)
			{
				unprocessed.Add(i, curves[i]);
			}

			Dictionary<int, Curve> grouped = new Dictionary<int, Curve>();
			Dictionary<int, Curve> notGrouped = new Dictionary<int, Curve>();
			Dictionary<int, Autodesk.Revit.DB.XYZ> pointWhoHaveAnglewithout = new Dictionary<int, Autodesk.Revit.DB.XYZ>();

			foreach (var item in unprocessed)
			{
				try
				{
					if (item.Value != null)
					{
						bool first = false;
						bool second = false;
						var firstPoint = CurveUtils.GetEndPoint(item.Value, 0);
						var secondPoint = CurveUtils.GetEndPoint(item.Value, 1);

						//get points which has another connection
						foreach (var testItem in unprocessed)
						{
							try
							{
								if (testItem.Key != item.Key)
								{
									if (testItem.Value != null)
									{
										var sp = CurveUtils.GetEndPoint(testItem.Value, 0);
										var ep = CurveUtils.GetEndPoint(testItem.Value, 1);
										if (firstPoint.DistanceTo(sp) < 0.0001 || firstPoint.DistanceTo(ep) < 0.0001)
										{
											first = true;
										}
										if (secondPoint.DistanceTo(sp) < 0.0001 || secondPoint.DistanceTo(ep) < 0.0001)
										{
											second = true;
										}
									}
								}
							}
							catch { }
						}

						// A curve touching others at both ends counts as grouped; any other curve
						// goes to notGrouped.
						if (first && second)
						{
							grouped.Add(item.Key, item.Value);
						}
						else
						{
							notGrouped.Add(item.Key, item.Value);

							if (!first && second)
							{
								pointWhoHaveAnglewithout.Add(item.Key, firstPoint);

							}
							else if (!second && first)
							{
								pointWhoHaveAnglewithout.Add(item.Key, secondPoint);
							}
						}
					}
				}
				catch { }
			}

			// A single curve with a free end makes the result false.
			if (notGrouped != null && notGrouped.Count > 0)
			{
				isClosed = false;
			}
			return isClosed;
		}

		/// <summary>
		/// Asks the helper to fill the Doors, Windows and GenericModels tables for the selected
		/// rooms, adds curtain walls and hole data, then measures each wall segment against those
		/// tables into HostedObjects. Only rows holding a Wall, a Line boundary and a Room are
		/// measured, so arc boundaries and wall-less rows get no distances. Returns the DataSet,
		/// which SetNotHostedHolesData may have replaced through ref.
		/// </summary>
		private System.Data.DataSet CollectAndSetDistancesToElementsInRooms(List<Autodesk.Revit.DB.Architecture.Room> selectedRooms, DataSet dsCalculation)
		{
			HellperClass.GetFamilyInstances(selectedRooms, uiApp, BuiltInCategory.OST_Doors, dsCalculation.Tables["Doors"]);
			HellperClass.GetFamilyInstances(selectedRooms, uiApp, BuiltInCategory.OST_Windows, dsCalculation.Tables["Windows"]);
			HellperClass.GetFamilyInstances(selectedRooms, uiApp, BuiltInCategory.OST_GenericModel, dsCalculation.Tables["GenericModels"]);
			// Curtain walls go into the Windows table, so they are measured together with the
			// windows below.
			HellperClass.GetCurtainWalls(uiApp, dsCalculation.Tables["Windows"]);

			HellperClass.SetNotHostedHolesData(uiApp, ref dsCalculation);

			// One progress step per Walls row.
			ProgressUtilities.InitCounter(dsCalculation.Tables["Walls"].Rows.Count);
			foreach (System.Data.DataRow dr in dsCalculation.Tables["Walls"].Rows)
			{
				ProgressUtilities.IncrementProgressCounter();
				if (dr["WallElement"] is Autodesk.Revit.DB.Wall && dr["BoundarySegmentCurve"] is Autodesk.Revit.DB.Line && dr["RoomElement"] is Autodesk.Revit.DB.Architecture.Room)
				{
					HelperClass.SetDistance2HostedObject(uiApp, dsCalculation.Tables["HostedObjects"], dsCalculation.Tables["Doors"], dr["BoundarySegmentCurve"] as Autodesk.Revit.DB.Line, dr["WallElement"] as Autodesk.Revit.DB.Wall, dr["RoomElement"] as Autodesk.Revit.DB.Architecture.Room, (int)dr["agaId"]);

					HelperClass.SetDistance2HostedObject(uiApp, dsCalculation.Tables["HostedObjects"], dsCalculation.Tables["Windows"], dr["BoundarySegmentCurve"] as Autodesk.Revit.DB.Line, dr["WallElement"] as Autodesk.Revit.DB.Wall, dr["RoomElement"] as Autodesk.Revit.DB.Architecture.Room, (int)dr["agaId"]);

					HelperClass.SetDistance2HostedObject(uiApp, dsCalculation.Tables["HostedObjects"], dsCalculation.Tables["GenericModels"], dr["BoundarySegmentCurve"] as Autodesk.Revit.DB.Line, dr["WallElement"] as Autodesk.Revit.DB.Wall, dr["RoomElement"] as Autodesk.Revit.DB.Architecture.Room, (int)dr["agaId"]);
				}
			}
			return dsCalculation;
		}

		/// <summary>
		/// Handles a line row that has no wall. It rebuilds the segment from the stored coordinates
		/// and adds it with no wall attached.
		/// </summary>
		private void ProceedLine(System.Data.DataRow dr, AgaRoomsLines oRoomsLines, double delta, bool interiorWallCenterline)
		{

			Autodesk.Revit.DB.Architecture.Room oRoom = dr["RoomElement"] as Autodesk.Revit.DB.Architecture.Room;
			XYZ startOfLine = new XYZ((double)dr["LineStartX"], (double)dr["LineStartY"], (double)dr["LineStartZ"]);
			XYZ endOfLine = new XYZ((double)dr["LineEndX"], (double)dr["LineEndY"], (double)dr["LineEndZ"]);
			Autodesk.Revit.DB.Line oLine = LineUtils.NewLineBound(startOfLine, endOfLine);
			Autodesk.Revit.DB.Line oLineR = LineUtils.NewLineBound(CurveUtils.GetEndPoint(oLine, 0), CurveUtils.GetEndPoint(oLine, 1));

			// When Vector is set and interior centreline mode is on, the row adds no curve.
			// Otherwise the line moves along Vector by delta. Example: a line from (0,0,0) to
			// (10,0,0) with Vector (0,1,0) and delta 0.25 becomes (0,0.25,0) to (10,0.25,0).
			if (!(dr["Vector"] is System.DBNull))
			{
				if (interiorWallCenterline)
				{
					return;
				}
				XYZ wallVector2Room = dr["Vector"] as XYZ;
				oLineR = LineUtils.NewLineBound(CurveUtils.GetEndPoint(oLine, 0) + wallVector2Room * delta, CurveUtils.GetEndPoint(oLine, 1) + wallVector2Room * delta);
			}
			oRoomsLines.Add(oRoom, oLineR, null, (int)dr["agaId"]);
		}

		/// <summary>
		/// Places a wall row's boundary line according to the wall's function and the rule
		/// settings, then adds it to oRoomsLines. A function value of 0 uses the interior settings
		/// and 1 the exterior ones; any other value adds nothing. The direction toward the room is
		/// tested at the segment midpoint and reversed if needed, and the line is then moved
		/// against that direction. An interior line that ends up inside the room is moved to the
		/// mirrored position across the segment, or dropped.
		/// </summary>
		private void ProceedLine(System.Data.DataRow dr, AgaRoomsLines oRoomsLines, double maxInteriorWallWidth, double deltaInterior, bool interiorWallCenterline, double maxExteriorWallWidth, double deltaExterior, bool exteriorWallCenterline)
		{
			Autodesk.Revit.DB.Wall oWall = dr["WallElement"] as Autodesk.Revit.DB.Wall;
			Autodesk.Revit.DB.Architecture.Room oRoom = dr["RoomElement"] as Autodesk.Revit.DB.Architecture.Room;
			Autodesk.Revit.DB.Line oLine = LineUtils.NewLineBound(new XYZ((double)dr["LineStartX"], (double)dr["LineStartY"], (double)dr["LineStartZ"]), new XYZ((double)dr["LineEndX"], (double)dr["LineEndY"], (double)dr["LineEndZ"]));

			Autodesk.Revit.DB.Line oLineR;
			// When WallElement is not a Wall, this follows the wall-less overload.
			if (oWall == null)
			{
				oLineR = LineUtils.NewLineBound(CurveUtils.GetEndPoint(oLine, 0), CurveUtils.GetEndPoint(oLine, 1));
				if (!(dr["Vector"] is System.DBNull))
				{
					if (interiorWallCenterline)
					{
						return;
					}
					XYZ vector2Room = dr["Vector"] as XYZ;
					oLineR = LineUtils.NewLineBound(CurveUtils.GetEndPoint(oLine, 0) + vector2Room * deltaInterior, CurveUtils.GetEndPoint(oLine, 1) + vector2Room * deltaInterior);
				}
				oRoomsLines.Add(oRoom, oLineR, oWall, (int)dr["agaId"]);
				return;
			}
			int posAmp = (int)ParameterUtilsAc.GetParameterValue(oWall.WallType, BuiltInParameter.FUNCTION_PARAM);
			Autodesk.Revit.DB.Line oLineRt = null;
			// The default direction is the wall's Orientation, replaced by the row's Vector when
			// one is stored.
			Autodesk.Revit.DB.XYZ wallVector2Room = oWall.Orientation.Normalize();
			if (!(dr["Vector"] is System.DBNull))
			{
				wallVector2Room = dr["Vector"] as XYZ;
			}
			Autodesk.Revit.DB.XYZ mediana = oLine.GetMiddlePointOfCurve();
			// The probe lies just short of one wall width from the segment midpoint. If the probe
			// is outside the room, the direction is reversed.
			Autodesk.Revit.DB.XYZ testPoint = mediana + wallVector2Room * (oWall.Width - 0.001);
			switch (posAmp)
			{
				case 0:
					if (!oRoom.IsPointInRoom(testPoint))
					{
						wallVector2Room *= -1;
						testPoint = mediana + wallVector2Room * oWall.Width;
						oRoom.IsPointInRoom(testPoint);
					}
					bool calculateInterior = true;
					if (interiorWallCenterline)
					{
						// Centreline mode ignores the width limit and always places the line half
						// a wall width from the segment, against the direction.
						oLineRt = gotoWallCenterline(oWall, oLine, oLineRt, wallVector2Room);
						calculateInterior = false;
					}
					if (calculateInterior)
					{
						if (oWall.Width > maxInteriorWallWidth + 0.001)
						{
							double deltaInt = deltaInterior;
							// A negative offset larger in size than half the wall width is clamped
							// to minus half the width. Example: a wall 0.5 wide with offset -0.4
							// gives 0.4 - 0.25 = 0.15 > 0.0001, so -0.25 is used and the line
							// moves 0.25 along the direction instead of against it.
							if (!deltaInterior.IsDoublesEqual(0) && deltaInterior < 0.0001 && Math.Abs(deltaInterior) - oWall.Width / 2 > 0.0001)
							{
								deltaInt = -oWall.Width / 2;
							}
							// A positive offset moves the line against the direction by that
							// amount.
							Autodesk.Revit.DB.XYZ osGOR2 = CurveUtils.GetEndPoint(oLine, 0) + wallVector2Room * deltaInt * -1;
							Autodesk.Revit.DB.XYZ oeGOR2 = CurveUtils.GetEndPoint(oLine, 1) + wallVector2Room * deltaInt * -1;
							oLineRt = LineUtils.NewLineBound(osGOR2, oeGOR2);
						}
						else
						{
							oLineRt = gotoWallCenterline(oWall, oLine, oLineRt, wallVector2Room);
						}
					}

					break;
				case 1:
					// The exterior case repeats the interior logic, using the exterior flag, width
					// limit and offset.
					if (!oRoom.IsPointInRoom(testPoint))
					{
						wallVector2Room *= -1;
						testPoint = mediana + wallVector2Room * oWall.Width;
						oRoom.IsPointInRoom(testPoint);
					}
					bool calculateExterior = true;
					if (exteriorWallCenterline)
					{
						oLineRt = gotoWallCenterline(oWall, oLine, oLineRt, wallVector2Room);
						calculateExterior = false;
					}
					if (calculateExterior)
					{
						if (oWall.Width > maxExteriorWallWidth + 0.001)
						{
							double deltaInt = deltaExterior;
							if (!deltaExterior.IsDoublesEqual(0) && deltaExterior < 0.0001 && Math.Abs(deltaExterior) - oWall.Width / 2 > 0.0001)
							{
								deltaInt = -oWall.Width / 2;
							}
							Autodesk.Revit.DB.XYZ osGOR2 = CurveUtils.GetEndPoint(oLine, 0) + wallVector2Room * deltaInt * -1;
							Autodesk.Revit.DB.XYZ oeGOR2 = CurveUtils.GetEndPoint(oLine, 1) + wallVector2Room * deltaInt * -1;
							oLineRt = LineUtils.NewLineBound(osGOR2, oeGOR2);
						}
						else
						{
							oLineRt = gotoWallCenterline(oWall, oLine, oLineRt, wallVector2Room);
						}
					}
					break;
				default:
					break;
			}

			if (oLineRt != null)
			{
				var sred = oLineRt.GetMiddlePointOfCurve();
				// Only interior lines whose midpoint landed inside the room are reworked, and only
				// when a nonzero interior width limit or centreline mode is in force. Every other
				// line is added as computed.
				if (posAmp == 0 && oRoom.IsPointInRoom(sred) && (Math.Abs(maxInteriorWallWidth) > 0.001 || interiorWallCenterline))
				{
					//ovde je poboljsanje
					if (interiorWallCenterline)
					{
						// In centreline mode, a point 1.5 wall widths beyond the midpoint along
						// the direction must also be inside the room. The line then moves one wall
						// width along the direction, ending half a width on the other side of the
						// segment; if the point is outside, the row adds nothing.
						var margetTestPoint = sred + wallVector2Room * ((oWall.Width) + oWall.Width / 2 + 0.001);
						if (oRoom.IsPointInRoom(margetTestPoint) && posAmp == 0)
						{
							Autodesk.Revit.DB.Line l1 = (oLineRt?.Clone()) as Autodesk.Revit.DB.Line;
							Autodesk.Revit.DB.XYZ l1nS = CurveUtils.GetEndPoint(l1, 0) + wallVector2Room * oWall.Width;
							Autodesk.Revit.DB.XYZ l1nE = CurveUtils.GetEndPoint(l1, 1) + wallVector2Room * oWall.Width;
							oLineRt = LineUtils.NewLineBound(l1nS, l1nE);
							oRoomsLines.Add(oRoom, oLineRt, oWall, (int)dr["agaId"]);
							return;
						}
					}
					else
					{
						double deltaInt = deltaInterior;
						// Same clamp as above, minus the zero test. An offset of 0 stays 0, since
						// 0 - width/2 is never above 0.0001.
						if (deltaInterior < 0.0001 && Math.Abs(deltaInterior) - oWall.Width / 2 > 0.0001)
						{
							deltaInt = -oWall.Width / 2;
						}
						var margetTestPoint = sred + wallVector2Room * ((oWall.Width) + deltaInt + 0.001);
						if (oRoom.IsPointInRoom(margetTestPoint) && posAmp == 0)
						{
							Autodesk.Revit.DB.Line l1 = (oLineRt?.Clone()) as Autodesk.Revit.DB.Line;
							Autodesk.Revit.DB.XYZ l1nS = null;
							Autodesk.Revit.DB.XYZ l1nE = null;
							// Offsets below 0.00001 keep the line in place. Larger ones move it by
							// twice the offset, mirroring it: a line placed 0.25 against the
							// direction ends 0.25 along it.
							if (deltaInterior < 0.00001)
							{
								l1nS = CurveUtils.GetEndPoint(l1, 0);
								l1nE = CurveUtils.GetEndPoint(l1, 1);
							}
							else
							{
								l1nS = CurveUtils.GetEndPoint(l1, 0) + wallVector2Room * deltaInterior * 2;
								l1nE = CurveUtils.GetEndPoint(l1, 1) + wallVector2Room * deltaInterior * 2;
							}
							// A wall no wider than the limit had its line put on the centreline,
							// so that line is moved one wall width instead, as in centreline mode.
							if (!(oWall.Width > maxInteriorWallWidth + 0.001))
							{
								l1nS = CurveUtils.GetEndPoint(l1, 0) + wallVector2Room * oWall.Width;
								l1nE = CurveUtils.GetEndPoint(l1, 1) + wallVector2Room * oWall.Width;
							}
							oLineRt = LineUtils.NewLineBound(l1nS, l1nE);
							oRoomsLines.Add(oRoom, oLineRt, oWall, (int)dr["agaId"]);
							return;
						}
					}

				}
				else
				{
					oRoomsLines.Add(oRoom, oLineRt, oWall, (int)dr["agaId"]);
				}
			}
		}

		/// <summary>
		/// Arc counterpart of ProceedLine. It offsets the boundary arc by moving its start, end and
		/// midpoint radially and fitting a new arc through them; with no Wall the arc is added
		/// unchanged. The direction starts from the arc midpoint toward the centre, or the row's
		/// Vector if set. innerCoeficient records which way the room lies: -1 when the probe along
		/// the direction is in the room, 1 after reversing it.
		/// </summary>
		private void ProceedArc(System.Data.DataRow dr, AgaRoomsLines oRoomsLines, double maxInteriorWallWidth, double deltaInterior, bool interiorWallCenterline, double maxExteriorWallWidth, double deltaExterior, bool exteriorWallCenterline)
		{
			Autodesk.Revit.DB.Wall oWall = null;
			Autodesk.Revit.DB.Architecture.Room oRoom = dr["RoomElement"] as Autodesk.Revit.DB.Architecture.Room;
			Autodesk.Revit.DB.Element oWallE = dr["WallElement"] as Autodesk.Revit.DB.Element;
			if (oWallE is Autodesk.Revit.DB.Wall)
			{
				oWall = oWallE as Autodesk.Revit.DB.Wall;
			}
			Autodesk.Revit.DB.Arc oLine = dr["BoundarySegmentCurve"] as Autodesk.Revit.DB.Arc;

			if (oWall == null)
			{
				oRoomsLines.Add(oRoom, oLine, oWall, (int)dr["agaId"]);
				return;
			}
			Autodesk.Revit.DB.XYZ arcMiddlePoint = oLine.GetMiddlePointOfCurve();
			int posAmp = (int)ParameterUtilsAc.GetParameterValue(oWall.WallType, BuiltInParameter.FUNCTION_PARAM);
			Autodesk.Revit.DB.XYZ amp = oLine.Center;
			Autodesk.Revit.DB.Arc oLineRt = null;
			var wallVector2Room = (amp - arcMiddlePoint).Normalize();
			if (!(dr["Vector"] is System.DBNull))
			{
				wallVector2Room = dr["Vector"] as XYZ;
			}
			Autodesk.Revit.DB.XYZ testPoint = arcMiddlePoint + wallVector2Room * (oWall.Width - 0.001);
			// Example: when the probe toward the centre is inside the room, innerCoeficient stays
			// -1, and a positive offset of 0.25 moves the three points away from the centre, so an
			// arc of radius 5 becomes radius 5.25.
			double innerCoeficient = -1;
			if (!oRoom.IsPointInRoom(testPoint))
			{
				innerCoeficient = 1;
				wallVector2Room *= -1;
				testPoint = arcMiddlePoint + wallVector2Room * (oWall.Width);
				oRoom.IsPointInRoom(testPoint);
			}

			switch (posAmp)
			{
				case 0:
					bool calculateInterior = true;
					if (interiorWallCenterline)
					{
						// In gotoWallCenterline1, the arc midpoint arrives as amp and the arc
						// centre as center.
						oLineRt = gotoWallCenterline1(oWall, oLine, arcMiddlePoint, amp, oLineRt, innerCoeficient);
						calculateInterior = false;
					}
					if (calculateInterior)
					{
						// Same width-limit and clamp rules as the line case, applied radially from
						// the centre.
						if (oWall.Width > maxInteriorWallWidth + 0.001)
						{
							double deltaInt = deltaInterior;
							if (!deltaInterior.IsDoublesEqual(0) && deltaInterior < 0.0001 && Math.Abs(deltaInterior) - oWall.Width / 2 > 0.0001)
							{
								deltaInt = -oWall.Width / 2;
							}
							Autodesk.Revit.DB.XYZ osGOR2 = CurveUtils.GetEndPoint(oLine, 0) + (amp - CurveUtils.GetEndPoint(oLine, 0)).Normalize() * deltaInt * innerCoeficient;
							Autodesk.Revit.DB.XYZ oeGOR2 = CurveUtils.GetEndPoint(oLine, 1) + (amp - CurveUtils.GetEndPoint(oLine, 1)).Normalize() * deltaInt * innerCoeficient;
							Autodesk.Revit.DB.XYZ mGOR2 = arcMiddlePoint + (amp - arcMiddlePoint).Normalize() * deltaInt * innerCoeficient;
							// The new arc passes through the shifted start, end and midpoint.
							oLineRt = CurveUtils.NewArc(osGOR2, oeGOR2, mGOR2);
						}
						else
						{
							oLineRt = gotoWallCenterline1(oWall, oLine, arcMiddlePoint, amp, oLineRt, innerCoeficient);
						}
					}

					break;
				case 1:
					bool calculateExterior = true;
					if (exteriorWallCenterline)
					{
						oLineRt = gotoWallCenterline1(oWall, oLine, arcMiddlePoint, amp, oLineRt, innerCoeficient);
						calculateExterior = false;
					}
					if (calculateExterior)
					{
						// The exterior case repeats the interior logic, using the exterior flag,
						// width limit and offset.
						if (oWall.Width > maxExteriorWallWidth + 0.001)
						{
							double deltaInt = deltaExterior;
							if (!deltaExterior.IsDoublesEqual(0) && deltaExterior < 0.0001 && Math.Abs(deltaExterior) - oWall.Width / 2 > 0.0001)
							{
								deltaInt = -oWall.Width / 2;
							}
							Autodesk.Revit.DB.XYZ osGOR2 = CurveUtils.GetEndPoint(oLine, 0) + (amp - CurveUtils.GetEndPoint(oLine, 0)).Normalize() * deltaInt * innerCoeficient;
							Autodesk.Revit.DB.XYZ oeGOR2 = CurveUtils.GetEndPoint(oLine, 1) + (amp - CurveUtils.GetEndPoint(oLine, 1)).Normalize() * deltaInt * innerCoeficient;
							Autodesk.Revit.DB.XYZ mGOR2 = arcMiddlePoint + (amp - arcMiddlePoint).Normalize() * deltaInt * innerCoeficient;
							oLineRt = CurveUtils.NewArc(osGOR2, oeGOR2, mGOR2);
						}
						else
						{
							oLineRt = gotoWallCenterline1(oWall, oLine, arcMiddlePoint, amp, oLineRt, innerCoeficient);
						}
					}

					break;
				default:
					break;
			}

			//kreiram liniju koja je na srednjoj poziciji luka zida i da li ona ulazi u povrs sobe
			//ako ulazi u povrs sobe pokusam da se pomerim ka vasconstructus - ili pokusam cak i kad sam u povrsi sobe
			//ovde je primenjen mehanizam da se siri ka zidovima ako seri na srednjoj poziciji zida. da bi me razumeli
			//pogledaj ProceedLine metodu
			var sred = oLineRt.GetMiddlePointOfCurve();
			// Same rework condition as for lines. When it holds, the arc is added unchanged only
			// if the farther probe point is inside the room; otherwise the row adds nothing.
			if (posAmp == 0 && oRoom.IsPointInRoom(sred) && (Math.Abs(maxInteriorWallWidth) > 0.001 || interiorWallCenterline))
			{
				if (interiorWallCenterline)
				{
					// The probe lies 1.5 wall widths past the arc's midpoint along the direction.
					var margetTestPoint = sred + wallVector2Room * ((oWall.Width) + oWall.Width / 2 + 0.001);
					if (oRoom.IsPointInRoom(margetTestPoint) && posAmp == 0)
					{
						Autodesk.Revit.DB.Arc l1 = (oLineRt?.Clone()) as Autodesk.Revit.DB.Arc;
						Autodesk.Revit.DB.XYZ l1nS = CurveUtils.GetEndPoint(l1, 0) + wallVector2Room * oWall.Width;
						Autodesk.Revit.DB.XYZ l1nE = CurveUtils.GetEndPoint(l1, 1) + wallVector2Room * oWall.Width;
						oRoomsLines.Add(oRoom, oLineRt, oWall, (int)dr["agaId"]);
						return;
					}
				}
				else
				{
					// The probe lies one wall width plus the raw interior offset past the
					// midpoint; no clamp is applied here.
					var margetTestPoint = sred + wallVector2Room * ((oWall.Width) + deltaInterior + 0.001);
					if (oRoom.IsPointInRoom(margetTestPoint) && posAmp == 0)
					{
						Autodesk.Revit.DB.Arc l1 = (oLineRt?.Clone()) as Autodesk.Revit.DB.Arc;
						Autodesk.Revit.DB.XYZ l1nS = CurveUtils.GetEndPoint(l1, 0) + wallVector2Room * deltaInterior * 2;
						Autodesk.Revit.DB.XYZ l1nE = CurveUtils.GetEndPoint(l1, 1) + wallVector2Room * deltaInterior * 2;
						if (!(oWall.Width > maxInteriorWallWidth + 0.001))
						{
							l1nS = CurveUtils.GetEndPoint(l1, 0) + wallVector2Room * oWall.Width;
							l1nE = CurveUtils.GetEndPoint(l1, 1) + wallVector2Room * oWall.Width;
						}
						oRoomsLines.Add(oRoom, oLineRt, oWall, (int)dr["agaId"]);
						return;
					}
				}
			}
			else
			{
				// Exterior arcs, and interior arcs whose midpoint is outside the room, are added
				// as computed.
				oRoomsLines.Add(oRoom, oLineRt, oWall, (int)dr["agaId"]);
			}
		}

		/// <summary>
		/// Returns oLine moved by half the wall width against wallVector2Room. The incoming oLineR
		/// is overwritten, so it carries no input. Example: width 0.4, direction (0,1,0) and a
		/// segment on y = 0 give a line on y = -0.2.
		/// </summary>
		private Autodesk.Revit.DB.Line gotoWallCenterline(Autodesk.Revit.DB.Wall oWall, Autodesk.Revit.DB.Line oLine, Autodesk.Revit.DB.Line oLineR, Autodesk.Revit.DB.XYZ wallVector2Room)
		{
			Autodesk.Revit.DB.XYZ osGOR2 = CurveUtils.GetEndPoint(oLine, 0) + wallVector2Room * oWall.Width / 2 * -1;
			Autodesk.Revit.DB.XYZ oeGOR2 = CurveUtils.GetEndPoint(oLine, 1) + wallVector2Room * oWall.Width / 2 * -1;
			oLineR = LineUtils.NewLineBound(osGOR2, oeGOR2);
			return oLineR;
		}

		/// <summary>
		/// Moves the arc's start, its end and the point amp each half a wall width toward center,
		/// scaled by innerCoeficient (-1 moves them away), then fits an arc through the three
		/// points. The incoming oArcR is overwritten. Example: radius 5, width 0.4 and coefficient
		/// -1 give radius 5.2.
		/// </summary>
		private Autodesk.Revit.DB.Arc gotoWallCenterline1(Autodesk.Revit.DB.Wall oWall, Autodesk.Revit.DB.Arc oArc, Autodesk.Revit.DB.XYZ amp, Autodesk.Revit.DB.XYZ center, Autodesk.Revit.DB.Arc oArcR, double innerCoeficient)
		{
			Autodesk.Revit.DB.XYZ osGOR = CurveUtils.GetEndPoint(oArc, 0) + (center - CurveUtils.GetEndPoint(oArc, 0)).Normalize() * oWall.Width / 2 * innerCoeficient;
			Autodesk.Revit.DB.XYZ oeGOR = CurveUtils.GetEndPoint(oArc, 1) + (center - CurveUtils.GetEndPoint(oArc, 1)).Normalize() * oWall.Width / 2 * innerCoeficient;
			Autodesk.Revit.DB.XYZ mGOR = amp + (center - amp).Normalize() * oWall.Width / 2 * innerCoeficient;
			oArcR = CurveUtils.NewArc(osGOR, oeGOR, mGOR);
			return oArcR;
		}
	}

}
