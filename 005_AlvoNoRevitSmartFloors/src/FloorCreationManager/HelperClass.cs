/*
 * Turns Revit rooms into tabular data for area and volume work. It checks the project's room
 * boundary setting, builds an empty DataSet of named tables, fills a room-to-boundary table with
 * one row per boundary segment, and adds rows that relate a wall's hosted family instances to a
 * boundary line by their distance. The table schemas come from the HellperClass factories, and the
 * two columns GetDataSetStructureForCallculation adds to the Walls table are ones
 * FillDataForRoomsWallsDT writes. Both fill methods stamp each row with an agaId number: one
 * numbers rows as it goes, and the other copies the id it is given.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Utilities.Extensions;
using AlvoNo.Geometry;
using AlvoNo.ElementUtils;
using AlvoNo.Revit.RAS;
using Ac.Mui;
using static AlvoNo.Revit.SmartFloors.FloorCreationManager.FloorInsertionConfiguration;

namespace AlvoNo.Revit.SmartFloors.FloorCreationManager
{
    /// <summary>
    /// Stateless static helpers: no member keeps data between calls, so results depend only on the
    /// arguments and the active document.
    /// </summary>
    public class HelperClass
    {
        /// <summary>
        /// metoda provede kontrolu nastavení parametru "Výpočet objemu" v projektu. Pokud není nastaveno "Ke stěnám", nemohou
        /// se v projektu floors následně správně určit hodnoty OverallVolum, protože algoritmus ve floors obsahuje řadu ifů, které
        /// potřebují znát nastavení volání "Výpočet objemu od" ke stěnám. Myslím si, že je podstatně lepší a jednoznačnější, když
        /// budou jednotlivé floors vzniklé v prostoru místnosti vkládány do těch místností, jejichž volání parametru je nastaveno
        /// na hodnotu "Ke stěnám".
        /// </summary>
        /// <param name="uiApp">rodičovský objekt active dokumentu</param>
        /// <returns>True -> pokud je nastaveno "Ke stěnám"; jinak se zobrazí dialog, aby si uživatel zvolil jiný postup; v případě, že uživatel
        /// odmítne postup, tak se vrací false</returns>
        public static bool CheckIfProjectVolumeCalculationSettingsAreSetToWallFinish(Autodesk.Revit.UI.UIApplication uiApp)
        {
            // Only the room setting is read. The boundary location must equal Finish for the
            // method to return true without asking.
            if (AreaVolumeSettingsUtils.GetSpatialElementBoundaryLocation(uiApp.ActiveUIDocument.Document, Autodesk.Revit.DB.SpatialElementType.Room) == Autodesk.Revit.DB.SpatialElementBoundaryLocation.Finish)
            {
                return true;
            }
            else
            {
                // Any other boundary location raises a Yes/No question with Yes as the default
                // button. Yes lets the caller carry on with the current setting, and No stops it.
                if (System.Windows.Forms.MessageBox.Show(Localization.GetString("messageRoomAreaComputation"), AlvoNo.Utilities.AppDomainUtils.ConfigAppDomain.GetComponentDisplayName(), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.No)
                {
                   // The dialog answer is the only way to get false, and the project setting
                   // itself is never changed here.
                   return false;
                }
                else
                {
                    return true;
                }

            }
        }
        /// <summary>
        /// vrací strukturu DataSetu pro úkol výpočtu prostorů.
        /// </summary>
        /// <returns>vrací DataSet</returns>
        public static DataSet GetDataSetStructureForCallculation()
        {
            // The tables are created empty with only their column schemas set, and no Revit data
            // is read.
            DataSet dsX = new DataSet("Calculation");
            DataTable dtRooms = new DataTable("Rooms");
            DataTable dtWalls = HellperClass.GetWallsDTStructure();
            DataTable dtDoors = HellperClass.GetDoorsDTStructure();
            // Clone copies the door schema without rows. The new name must be set before the table
            // is added, because a DataSet rejects a second table with the same name.
            DataTable dtWindows = dtDoors.Clone(); dtWindows.TableName = "Windows";
            DataTable dtGenericModels = dtDoors.Clone(); dtGenericModels.TableName = "GenericModels";
            DataTable dtHostedObjects = AlvoNo.Revit.RAS.HellperClass.GetHostedObjectsDTStructure();
            //protože se v reportech používá název této tabulky, tak to musí naopak "prorazit"
            DataTable dtRoomCeilings = HellperClass.GetRoomCeilingsDTStructure();

            // The add order fixes the table positions in dsX.Tables: Rooms 0, Walls 1,
            // HostedObjects 2, Doors 3, Windows 4, GenericModels 5, then the ceiling table 6.
            dsX.Tables.Add(dtRooms);
            dsX.Tables.Add(dtWalls);
            dsX.Tables.Add(dtHostedObjects);
            dsX.Tables.Add(dtDoors);
            dsX.Tables.Add(dtWindows);
            dsX.Tables.Add(dtGenericModels);
            dsX.Tables.Add(dtRoomCeilings);

            // Each column is added only when the Walls schema lacks it, so a schema that already
            // defines it does not raise a duplicate-column error. FillDataForRoomsWallsDT later
            // stores the Revit Curve object and the element's ToString text in these columns.
            if (!dtWalls.Columns.Contains("BoundarySegmentCurve"))
            {
                dtWalls.Columns.Add("BoundarySegmentCurve", typeof(Autodesk.Revit.DB.Curve));
            }
            if (!dtWalls.Columns.Contains("BoundarySegmentElementTypeName"))
            {
                dtWalls.Columns.Add("BoundarySegmentElementTypeName");
            }

            //vypršuje filtr na prázdno, protože pokud není takto nastaven na prázdno, potom data nepřidávám do datatable.
            dtDoors.DefaultView.RowFilter = "";

            // As for doors, the hosted-objects view filter is cleared so that the view shows every
            // row.
            dtHostedObjects.DefaultView.RowFilter = "";


            return dsX;
        }
        internal static void FillDataForRoomsWallsDT(DataTable dtRoomsWalls, UIApplication uiApp, ref List<Room> selectedRooms)
        {
            // agaId is a running row number for this call. It starts at 1 and grows by one for
            // every row added, whether or not the element was found, across all rooms; for
            // example, two rooms with 4 and 3 segments get agaId 1 to 7.
            int agaId = 1;

            // The progress counter is set to the room count and advanced once per room at the
            // start of each pass, not once per segment.
            ProgressUtilities.InitCounter(selectedRooms.Count);

            foreach (Room r in selectedRooms)
            {
                ProgressUtilities.IncrementProgressCounter();

                // Each inner list is one boundary loop of the room, and default boundary options
                // are used.
                IList<IList<BoundarySegment>> boundless = r.GetBoundarySegments(new SpatialElementBoundaryOptions());
                // A null loop collection, a null loop or an empty loop adds no rows, so a room
                // without boundary segments contributes nothing to the table.
                if (boundless != null)
                {
                    foreach (IList<BoundarySegment> boundarySegments in boundless)
                    {
                        if (boundarySegments != null)
                        {
                            if (boundarySegments.Count > 0)
                            { //boundarySegment je segment ohraničující daný krug pro daný room

                                foreach (BoundarySegment oBoundarySegment in boundarySegments)
                                {
                                    // A segment whose ElementId does not resolve to an element is
                                    // written by AddRoomsWallsRowEmptyElement instead, without
                                    // WallId and WallElement.
                                    Element oe = CollectorUtils.GetElement(r.Document, oBoundarySegment.ElementId);
                                    if (oe != null)
                                    {
                                        DataRow dr = dtRoomsWalls.NewRow();

                                        Element oElement = oe;
                                        // WallId and WallElement hold whatever element bounds the
                                        // room, not only walls. BoundarySegmentElementTypeName
                                        // keeps that element's ToString text so the kinds can be
                                        // told apart.
                                        dr["WallId"] = oElement.Id.IntOrLong();
                                        dr["WallElement"] = oElement;
                                        dr["BoundarySegmentElementTypeName"] = oElement.ToString();
                                        dr["agaId"] = agaId;

                                        // A failure while reading room or curve data is swallowed,
                                        // and the row is still added with the fields set so far.
                                        try
                                        {
                                            dr["RoomId"] = r.Id.IntOrLong();
                                            dr["RoomElement"] = r;

                                            Curve curve = oBoundarySegment.GetCurve();
                                            if (curve != null)
                                            {
                                                dr["CurveType"] = curve.ToString();
                                                dr["BoundarySegmentCurve"] = curve;

                                                // Lines store length, room height and both end
                                                // points. Arcs store only length and height here,
                                                // and other curve types keep just CurveType and the
                                                // curve.
                                                if (curve is Line)
                                                {
                                                    Line oLine = curve as Line;

                                                    // RoomUnboundedHeight is repeated on every segment
                                                    // row of the same room.
                                                    dr["Length"] = oLine.Length;
                                                    dr["RoomUnboundedHeight"] = r.UnboundedHeight;

                                                    dr["LineStartX"] = oLine.GetEndPoint(0).X;
                                                    dr["LineStartY"] = oLine.GetEndPoint(0).Y;
                                                    dr["LineStartZ"] = oLine.GetEndPoint(0).Z;
                                                    dr["LineEndX"] = oLine.GetEndPoint(1).X;
                                                    dr["LineEndY"] = oLine.GetEndPoint(1).Y;
                                                    dr["LineEndZ"] = oLine.GetEndPoint(1).Z;
                                                }
                                                else if (curve is Arc)
                                                {
                                                    Arc oArc = curve as Arc;

                                                    dr["Length"] = oArc.Length;
                                                    dr["RoomUnboundedHeight"] = r.UnboundedHeight;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        dtRoomsWalls.Rows.Add(dr);
                                        agaId++;
                                    }
                                    else
                                    {
                                        Room oRoom = r;
                                        BoundarySegment oSegment = oBoundarySegment;

                                        // The ref call advances agaId, so the numbering stays
                                        // continuous across found and missing elements.
                                        AddRoomsWallsRowEmptyElement(uiApp, ref dtRoomsWalls, ref oSegment, ref agaId, ref oRoom);
                                    }
                                }                                
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// metoda, která je použita v situaci, kdy element se v modelu nevyskytuje, což může vyvolat neregulérní chování algoritmu. Tato metoda
        /// provede zápis daného elementu do DataTable dtRoomsWalls. 
        /// </summary>
        /// <param name="uiApp"></param>
        /// <param name="dtRoomsWalls"></param>
        /// <param name="oBoundarySegment"></param>
        /// <param name="agaId"></param>
        /// <param name="oRoom"></param>
        private static void AddRoomsWallsRowEmptyElement(UIApplication uiApp, ref DataTable dtRoomsWalls, ref BoundarySegment oBoundarySegment, ref int agaId, ref Room oRoom)
        {
            // Builds a row for a segment with no resolvable element, so WallId, WallElement,
            // BoundarySegmentElementTypeName and CurveType stay unset.
            DataRow dr = dtRoomsWalls.NewRow();

            dr["agaId"] = agaId;

            try
            {
                dr["RoomId"] = oRoom.Id.IntOrLong();
                dr["RoomElement"] = oRoom;

                Curve curve = oBoundarySegment.GetCurve();
                if (curve != null)
                {
                    dr["BoundarySegmentCurve"] = curve;

                    if (curve is Line)
                    {
                        Line oLine = curve as Line;

                        dr["Length"] = oLine.Length;
                        dr["RoomUnboundedHeight"] = oRoom.UnboundedHeight;

                        dr["LineStartX"] = oLine.GetEndPoint(0).X;
                        dr["LineStartY"] = oLine.GetEndPoint(0).Y;
                        dr["LineStartZ"] = oLine.GetEndPoint(0).Z;
                        dr["LineEndX"] = oLine.GetEndPoint(1).X;
                        dr["LineEndY"] = oLine.GetEndPoint(1).Y;
                        dr["LineEndZ"] = oLine.GetEndPoint(1).Z;
                    }
                    else if (curve is Arc)
                    {
                        Arc oArc = curve as Arc;

                        dr["Length"] = oArc.Length;
                        dr["RoomUnboundedHeight"] = oRoom.UnboundedHeight;

                        // Unlike on the found-element path, arcs here also get end point
                        // coordinates, taken from the arc's two ends.
                        dr["LineStartX"] = oArc.GetEndPoint(0).X;
                        dr["LineStartY"] = oArc.GetEndPoint(0).Y;
                        dr["LineStartZ"] = oArc.GetEndPoint(0).Z;
                        dr["LineEndX"] = oArc.GetEndPoint(1).X;
                        dr["LineEndY"] = oArc.GetEndPoint(1).Y;
                        dr["LineEndZ"] = oArc.GetEndPoint(1).Z;
                    }
                }
            }
            catch
            {

            }
            // The row is added even if filling failed part way. agaId is then advanced through the
            // ref parameter, so the caller's next row gets the following number.
            dtRoomsWalls.Rows.Add(dr);
            agaId = agaId + 1;

        }

        /// <summary>
        /// metoda, která nastaví u hosted objektů, které jsou definovány jako DataTable dtHostedObjects s pomocí předaného parametru oLine, jejich vzdálenost, která je rozhodující pro určení apartmánu/nonapartmánu.
        /// </summary>
        /// <param name="uiApp"></param>
        /// <param name="dtHostedObjects"></param>
        /// <param name="dtFamilyInstances"></param>
        /// <param name="oLine"></param>
        /// <param name="oWall"></param>
        /// <param name="oRoom"></param>
        /// <param name="agaId"></param>
        public static void SetDistance2HostedObject(UIApplication uiApp, DataTable dtHostedObjects, DataTable dtFamilyInstances, Line oLine, Wall oWall, Room oRoom, int agaId)
        {
            // The filter is set on the shared DefaultView and left in place after return. Later
            // users of dtFamilyInstances.DefaultView therefore see only this wall's instances
            // until the filter is changed.
            DataView dvFamilyInstances = dtFamilyInstances.DefaultView;

            // The filter text is built from the wall id, e.g. "HostId=123456", so
            // dtFamilyInstances needs a HostId column holding host ids.
            dvFamilyInstances.RowFilter = "HostId=" + oWall.Id.IntOrLong().ToString();

            foreach (DataRowView familyInstanceRow in dvFamilyInstances)
            {
                // The LocationPoint columns must hold doubles, because the explicit casts throw on
                // any other value, including DBNull.
                XYZ point = new XYZ((double)familyInstanceRow.Row["LocationPointX"], (double)familyInstanceRow.Row["LocationPointY"], (double)familyInstanceRow.Row["LocationPointZ"]);

                // The level is taken from the room, and if no Level is found, no row is added for
                // that instance.
                Level oWallLevel = LevelUtils.Level(oRoom) as Level;

                if (oWallLevel != null)
                {
                    // A level of the active document is looked up by that elevation, and its
                    // elevation becomes the lower limit of the height check below. If no level is
                    // returned, the instance is skipped.
                    Level oRoomLevel = LevelUtils.GetLevelByElevationOrNearest(oWallLevel.Elevation, false, uiApp.ActiveUIDocument.Document);

                    if (oRoomLevel != null)
                    {

                        double dLevelRoomElevation = oRoomLevel.Elevation;

                        // Line.Distance measures the 3D distance to the bounded line, so an
                        // instance above or below the line can be far from it even when it lies
                        // inside the wall in plan.
                        double dDistance2HostedObject = oLine.Distance(point);


                        DataRow dr = dtHostedObjects.NewRow();


                        // Type records the name of the source table, e.g. "Doors", so rows from
                        // different instance tables can share dtHostedObjects.
                        dr["Type"] = dtFamilyInstances.TableName;

                        dr["agaId"] = agaId;

                        dr["HostId"] = oWall.Id.IntOrLong();
                        dr["HostElement"] = oWall;
                        dr["HostedId"] = familyInstanceRow.Row["Id"];
                        dr["HostedElement"] = familyInstanceRow.Row["ElementObject"];

                        // First test: if the point is closer to the line than the wall is thick,
                        // the instance qualifies at once and the 3D distance is kept.
                        if (oWall.Width > dDistance2HostedObject)
                        {
                            dr["Qualified"] = true;
                        }
                        else
                        {
                            //aby mé tyto výpočty cenu, tak musí být objekt minimálně ve vyšce od podlahy do výšky stěny

                            //požadvek na to, aby posuvné dveře fungovaly as they should

                            if (((point.Z + 0.01) >= dLevelRoomElevation) && (point.Z <= oLine.GetEndPoint(0).Z + oRoom.UnboundedHeight - 0.01))
                            {
                                //test mezi teoretickým bodem instance umístěným na úrovni místnosti
                                XYZ oPointUsedForCheck = new XYZ(point.X, point.Y, oLine.GetEndPoint(0).Z);
                                // Second test, reached only when the point's Z is at least the
                                // room level elevation minus 0.01 and at most the line's start Z
                                // plus the room's unbounded height minus 0.01. The point is
                                // dropped to the line's height, so only the horizontal offset
                                // counts. Example: wall width 0.5, line at Z 0, room height 10,
                                // and a point 0.2 off the line at Z 3 give a 3D distance of about
                                // 3.01 but a flattened distance of 0.2, so the instance qualifies.
                                dDistance2HostedObject = oLine.Distance(oPointUsedForCheck);
                                if (oWall.Width > dDistance2HostedObject)
                                {
                                    dr["Qualified"] = true;

                                    if (dtHostedObjects.Columns.Contains("QualifiedX") && (dtHostedObjects.Columns.Contains("QualifiedY")) && (dtHostedObjects.Columns.Contains("QualifiedZ")))
                                    {
                                        // Project gives the nearest point on the line to the
                                        // original, unflattened point. It is stored only when all
                                        // three Qualified coordinate columns exist, and only on
                                        // this second path.
                                        IntersectionResult oQualifiedIntersectionPoint = oLine.Project(point);
                                        if (oQualifiedIntersectionPoint != null)
                                        {
                                            XYZ qualifiedPoint = oQualifiedIntersectionPoint.XYZPoint;
                                            dr["QualifiedX"] = qualifiedPoint.X;
                                            dr["QualifiedY"] = qualifiedPoint.Y;
                                            dr["QualifiedZ"] = qualifiedPoint.Z;
                                        }
                                    }
                                }
                            }
                        }

                        // Distance2Host holds the flattened distance when the height check passed
                        // and the 3D distance otherwise. A row is added for every instance that
                        // reaches this point, and Qualified is left unset on rows that fail both
                        // tests.
                        dr["Distance2Host"] = dDistance2HostedObject;

                        dtHostedObjects.Rows.Add(dr);

                    }
                }
            }
        }


    }
}
