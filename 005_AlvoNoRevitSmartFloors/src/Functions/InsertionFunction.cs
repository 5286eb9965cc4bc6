/*
 * Builds a run of Revit floors between neighbouring entries of _floorContourPointsCollection and
 * stores support metadata on each one. InsertSmartFloors first measures the layout spacings and
 * the angles of the base and end supports to the field line, copies the four supports' geometry
 * into one OriginalSupports record, and picks the extensible-storage schema GUID. Each pair of
 * entries is then matched against a chain of point-presence tests that fixes the floor outline and
 * which supports that floor records. After each floor is created the document is regenerated, span
 * direction and optional void spacings are applied, the metadata is saved as XML and two shared
 * parameters are set.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.ElementUtils.ExtensibleStorageUtils;
using Autodesk.Revit.UI.Selection;
using AlvoNo.ElementUtils;
using AlvoNo.Geometry.Extensions;
using AlvoNo.Utilities;
using AlvoNo.Utilities.Extensions;
using AlvoNo.Geometry;
using AlvoNo.Revit.Extentions.Utilities;

namespace AlvoNo.Revit.SmartFloors.Functions
{
    public partial class InsertionFunction
    {

        /// <summary>
        /// Entry point for insertion. It creates floors, voids and storage entities on _document
        /// without starting a transaction, so the caller must have one open. It reads state
        /// prepared elsewhere in the class (_floorInformation, _insertionInformation,
        /// _floorContourPointsCollection, _notParallel) and reports results only through fields:
        /// noSupports when a support element is absent, and insertedFloor in distance mode.
        /// boundingDistance matters only when onlyAtDistance is true. Each candidate floor's
        /// cumulative distance from the first layout point is then compared with it to within
        /// 0.020, and the first match that yields an element ends the method.
        /// </summary>
        public void InsertSmartFloors(double boundingDistance, bool onlyAtDistance = false)
        {
            // Holds one gap per adjacent pair of layout points, so its length is
            // layoutPoints.Count minus one, and it stays empty for zero or one point. The floor
            // loop reads spacingDistances[i] for every floor index i. layoutPoints therefore needs
            // at least as many entries as _floorContourPointsCollection, or that index throws
            // ArgumentOutOfRangeException before the floor is built.
            List<double> spacingDistances = new List<double>();
            // Creates a list with the value of the spacing between each floor
            for (int i = 0; i < _floorInformation.layoutPoints.Count - 1; i++)
            {
                // Straight-line distance between point i and point i+1. Example: layout points at
                // X = 0, 1.2, 2.4 and 3.2, with Y and Z equal, give gaps 1.2, 1.2 and 0.8. Each
                // gap later becomes one floor's floorWidth, and their running sum becomes its
                // floorDistance.
                spacingDistances.Add(_floorInformation.layoutPoints[i].point.DistanceTo(_floorInformation.layoutPoints[i + 1].point));
            }

            // The base direction runs from the second end of bas to its first, the reverse of the
            // end and field vectors below, which run from first to second end. This reversal
            // changes the angle measured next. If bas and field are drawn the same way end to end,
            // this vector points opposite to the field vector and alpha comes out 180 rather than
            // 0.
            XYZ baseSupportdirection = (CurveUtils.GetEndPoint(_floorInformation.bas, 0) - CurveUtils.GetEndPoint(_floorInformation.bas, 1)).Normalize();
            // The end direction follows the end curve from its first to its second endpoint, the
            // same sense as the field vector. An end curve drawn parallel to field and in the same
            // order therefore gives beta 0, while a reversed one gives 180.
            XYZ endSupportdirection = (CurveUtils.GetEndPoint(_floorInformation.end, 1) - CurveUtils.GetEndPoint(_floorInformation.end, 0)).Normalize();
            // Unit vector along the field curve; both alpha and beta are measured against it.
            // Normalize scales it to length one, so only the direction enters AngleTo and the
            // curve's length has no effect on either angle.
            XYZ fieldSupportdirection = (CurveUtils.GetEndPoint(_floorInformation.field, 1) - CurveUtils.GetEndPoint(_floorInformation.field, 0)).Normalize();

            // AngleTo returns the unsigned angle between two vectors in radians, from 0 to pi, and
            // multiplying by 180/pi converts it to degrees. Example: base direction (1,0,0)
            // against field direction (0,1,0) gives pi/2, so alpha is 90. Both angles are computed
            // once, because the support curves do not change inside the loop. Both are passed to
            // FloorLinesRecognizer.FindAppropriateLines for every floor that gets boundary curves.
            double alpha = baseSupportdirection.AngleTo(fieldSupportdirection) * (180 / Math.PI);
            // Same conversion for the end support. An end vector (0,1,0) against field (0,1,0)
            // gives 0 radians and beta 0; against (0,-1,0) it gives pi radians and beta 180. Since
            // AngleTo is unsigned, a turn to either side of the field line gives the same value.
            double beta = endSupportdirection.AngleTo(fieldSupportdirection) * (180 / Math.PI);

            // Stays null unless all four support elements are present. Once built, the same
            // instance is passed to every SmartFloor created in the loop. Every floor of one
            // insertion therefore stores the same record, describing the supports as they were
            // before any floor was inserted.
            OriginalSupports originalSupports = null;

            // All four support elements must be set. These are Revit element references, so
            // comparing each with default is a null test. A single missing support sends control
            // to the else branch, and no partial insertion is attempted.
            if (_insertionInformation.baseSupport != default && _insertionInformation.endSupport != default && _insertionInformation.layoutBeginingSupport != default && _insertionInformation.layoutEndSupport != default)
            {
                // The record is built from the four element ids, each passed through IntOrLong.
                // This is the same conversion the method applies to every id it stores, including
                // each new floor's own id in smartFloorId.
                originalSupports = new OriginalSupports(_insertionInformation.baseSupport.Id.IntOrLong(), _insertionInformation.endSupport.Id.IntOrLong(), _insertionInformation.layoutBeginingSupport.Id.IntOrLong(), _insertionInformation.layoutEndSupport.Id.IntOrLong());
            }
            else
            {
                // Signals the caller through the noSupports field and returns before the schema
                // lookup, void loading or any Floor.Create call. The document is therefore not
                // modified when a support is absent, and insertedFloor is not touched.
                noSupports = true;
                return;
            }

            // The next six statements copy the two endpoints of baseSupportLine coordinate by
            // coordinate: endpoint 0 fills the X1/Y1/Z1 fields and endpoint 1 fills X2/Y2/Z2.
            // GetEndPoint is called once per coordinate, so each endpoint is read three times.
            // Taking the copy before the loop means it reflects the support geometry as it stood
            // when insertion began, and the same values are later copied into each floor's base
            // record.
            originalSupports.originalBaseSupportX1 = CurveUtils.GetEndPoint(_floorInformation.baseSupportLine, 0).X;
            originalSupports.originalBaseSupportY1 = CurveUtils.GetEndPoint(_floorInformation.baseSupportLine, 0).Y;
            originalSupports.originalBaseSupportZ1 = CurveUtils.GetEndPoint(_floorInformation.baseSupportLine, 0).Z;
            originalSupports.originalBaseSupportX2 = CurveUtils.GetEndPoint(_floorInformation.baseSupportLine, 1).X;
            originalSupports.originalBaseSupportY2 = CurveUtils.GetEndPoint(_floorInformation.baseSupportLine, 1).Y;
            originalSupports.originalBaseSupportZ2 = CurveUtils.GetEndPoint(_floorInformation.baseSupportLine, 1).Z;

            // Same copy for endSupportLine: endpoint 0 goes into the 1 fields and endpoint 1 into
            // the 2 fields. These values are later copied into the end record of each floor whose
            // branch records an end support.
            originalSupports.originalEndSupportX1 = CurveUtils.GetEndPoint(_floorInformation.endSupportLine, 0).X;
            originalSupports.originalEndSupportY1 = CurveUtils.GetEndPoint(_floorInformation.endSupportLine, 0).Y;
            originalSupports.originalEndSupportZ1 = CurveUtils.GetEndPoint(_floorInformation.endSupportLine, 0).Z;
            originalSupports.originalEndSupportX2 = CurveUtils.GetEndPoint(_floorInformation.endSupportLine, 1).X;
            originalSupports.originalEndSupportY2 = CurveUtils.GetEndPoint(_floorInformation.endSupportLine, 1).Y;
            originalSupports.originalEndSupportZ2 = CurveUtils.GetEndPoint(_floorInformation.endSupportLine, 1).Z;

            // Copy of the layout beginning line. Unlike the base and end values, these layout
            // coordinates are not copied into per-floor support objects later in this method. They
            // reach storage only through the shared OriginalSupports record that each SmartFloor
            // carries.
            originalSupports.originalLayoutBeginingX1 = CurveUtils.GetEndPoint(_floorInformation.layoutBeginnigLine, 0).X;
            originalSupports.originalLayoutBeginingY1 = CurveUtils.GetEndPoint(_floorInformation.layoutBeginnigLine, 0).Y;
            originalSupports.originalLayoutBeginingZ1 = CurveUtils.GetEndPoint(_floorInformation.layoutBeginnigLine, 0).Z;
            originalSupports.originalLayoutBeginingX2 = CurveUtils.GetEndPoint(_floorInformation.layoutBeginnigLine, 1).X;
            originalSupports.originalLayoutBeginingY2 = CurveUtils.GetEndPoint(_floorInformation.layoutBeginnigLine, 1).Y;
            originalSupports.originalLayoutBeginingZ2 = CurveUtils.GetEndPoint(_floorInformation.layoutBeginnigLine, 1).Z;

            // Copy of the layout end line, stored in the same way as the layout beginning line and
            // likewise kept only in OriginalSupports.
            originalSupports.originalLayoutEndX1 = CurveUtils.GetEndPoint(_floorInformation.layoutEndLine, 0).X;
            originalSupports.originalLayoutEndY1 = CurveUtils.GetEndPoint(_floorInformation.layoutEndLine, 0).Y;
            originalSupports.originalLayoutEndZ1 = CurveUtils.GetEndPoint(_floorInformation.layoutEndLine, 0).Z;
            originalSupports.originalLayoutEndX2 = CurveUtils.GetEndPoint(_floorInformation.layoutEndLine, 1).X;
            originalSupports.originalLayoutEndY2 = CurveUtils.GetEndPoint(_floorInformation.layoutEndLine, 1).Y;
            originalSupports.originalLayoutEndZ2 = CurveUtils.GetEndPoint(_floorInformation.layoutEndLine, 1).Z;

            // castInPlacePosition is carried over from _floorInformation unchanged, so the stored
            // record keeps the position that was in force when this insertion ran.
            originalSupports.castInPlacePosition = _floorInformation.castInPlacePosition;
            // Every OriginalSupports record built by this method carries newFloors set to true.
            originalSupports.newFloors = true;

            // Type id and thickness are recorded only for supports that are walls. For any other
            // element these fields keep whatever value OriginalSupports starts with. The per-floor
            // copy after creation is guarded by the same Wall test, so the two stay consistent.
            // Thickness comes from GetWallWidthByParam on the element, and the type id from the
            // wall's WallType.
            if (_insertionInformation.baseSupport is Wall)
            {
                var wall = (_insertionInformation.baseSupport as Wall);
                originalSupports.originalBaseSupportTypeId = wall.WallType.Id.IntOrLong();
                originalSupports.originalBaseSupportThickness = AlvoNo.Revit.SmartFloors.Common.Parameters.GetWallWidthByParam(_insertionInformation.baseSupport);
            }

            // Same wall-only capture for the end support; a non-wall end support leaves its type
            // id and thickness fields untouched.
            if (_insertionInformation.endSupport is Wall)
            {
                var wall = (_insertionInformation.endSupport as Wall);
                originalSupports.originalEndSupportTypeId = wall.WallType.Id.IntOrLong();
                originalSupports.originalEndSupportThickness = AlvoNo.Revit.SmartFloors.Common.Parameters.GetWallWidthByParam(_insertionInformation.endSupport);
            }

            // Same wall-only capture for the layout beginning support. These values stay in
            // OriginalSupports only, because no per-floor layout record receives them later.
            if (_insertionInformation.layoutBeginingSupport is Wall)
            {
                var wall = (_insertionInformation.layoutBeginingSupport as Wall);
                originalSupports.originalLayoutBeginingTypeId = wall.WallType.Id.IntOrLong();
                originalSupports.originalLayoutBeginingThickness = AlvoNo.Revit.SmartFloors.Common.Parameters.GetWallWidthByParam(_insertionInformation.layoutBeginingSupport);
            }

            // Same wall-only capture for the layout end support, also kept only in the shared
            // record.
            if (_insertionInformation.layoutEndSupport is Wall)
            {
                var wall = (_insertionInformation.layoutEndSupport as Wall);
                originalSupports.originalLayoutEndTypeId = wall.WallType.Id.IntOrLong();
                originalSupports.originalLayoutEndThickness = AlvoNo.Revit.SmartFloors.Common.Parameters.GetWallWidthByParam(_insertionInformation.layoutEndSupport);
            }

            // Initial objects for the four per-floor support variables. Every branch in the loop
            // that creates a floor assigns each of these variables either a freshly filled object
            // or null before building the SmartFloor. As a result, no floor's support values carry
            // over into the next, and the post-creation null checks reflect the current branch's
            // choice.
            BaseSupport baseSupport = new BaseSupport();
            EndSupport endSupport = new EndSupport();
            LayoutBeginigSupport layoutBeginigSupport = new LayoutBeginigSupport();
            LayoutEndSupport layoutEndSupport = new LayoutEndSupport();
            FloorGeneralInformation floorGeneralInformation = new FloorGeneralInformation();

            // The void inserter is created unconditionally. Its selection is loaded, and
            // InsertVoidSpace is called, only when inserVoidSpaces is true. Because the same flag
            // guards both, the load always happens before any insertion in the loop.
            InsertVoidSpacing _insertVoidSpacing = new InsertVoidSpacing(_document);

            if (_insertionInformation.inserVoidSpaces == true)
            {
                // Loads the void spacing named by VoidName once, before any floor exists. Every
                // later InsertVoidSpace call in this method then uses this loaded selection for
                // each qualifying floor.
                _insertVoidSpacing.LoadSelectedVoidSpacing(VoidName);
            }

            // Working outline for the current floor. Each profile branch replaces it with the
            // CurveArray returned by CreateProfile and clears it around use, so no curves from the
            // previous floor remain in the array.
            CurveArray curveArray = new CurveArray();

            // Void spacing data for the current floor only. It is reset to null at the end of
            // every processed iteration. A floor without boundary curves therefore keeps null here
            // and does not inherit the previous floor's length.
            SpacingInformation spacingInformation = null;

            // Sets the distance of the bounding distance
            double distance = 0;

            // Looks up an existing schema for smart floor data in the document; a null result
            // means none is registered yet.
            Schema floorSchema = GeneralSmartFloorFuctions.SchemaForFloors(_document);

            if (floorSchema == null)
            {
                // No schema yet, so a fresh GUID string is written to the static
                // GlobalParameters.SchemaGuid. Every floor created in this call passes that same
                // GUID to SetStringSchemaEntity. The value also stays in the static field after
                // the method returns.
                GlobalParameters.SchemaGuid = Guid.NewGuid().ToString();
            }
            else
            {
                // A schema already exists, so its GUID is reused and floors written in this call
                // are stored under the same schema as any earlier smart floors in the document.
                GlobalParameters.SchemaGuid = floorSchema.GUID.ToString();
            }

            // Set once the distance filter finds its floor. Together with onlyAtDistance, it
            // decides whether the loop stops after storing that floor.
            bool modifiedAndCreated = false;

            // One floor per adjacent pair of contour entries: entry i gives the near edge and
            // entry i+1 the far edge. With four entries the loop runs for i = 0, 1 and 2 and
            // creates up to three floors. With zero or one entry it does nothing, and no floor is
            // created.
            for (int i = 0; i < _floorContourPointsCollection.Count - 1; i++)
            {
                // Metadata object for this floor. It is assigned only in a branch that also
                // creates floor1, and the storage block below runs only when floor1 is not null.
                // That pairing guarantees floor is not null wherever it is dereferenced.
                SmartFloor floor = null;

                // Running distance from the first layout point to the far edge of this floor. It
                // is added before the distance filter, so skipped floors still advance it.
                // Example: gaps 1.2, 1.2 and 0.8 give 1.2, 2.4 and 3.2 for i = 0, 1 and 2.
                distance += spacingDistances[i];
                curveArray.Clear();

                if (onlyAtDistance == true)
                {
                    // Matches when the cumulative distance is within 0.020 of the requested one,
                    // in the same units DistanceTo returns. Example: boundingDistance 2.41 against
                    // 2.4 differs by 0.01 and matches. Against 2.3 it differs by 0.11, so that
                    // floor is skipped.
                    if (Math.Abs(boundingDistance - distance) < 0.020)
                    {
                        // Marks that the requested floor has been reached. The flag is never
                        // cleared, so it stays true for the rest of the call.
                        modifiedAndCreated = true;
                    }
                    else
                    {
                        // Non-matching floors are skipped entirely: no element, no regeneration,
                        // no storage and no void. The cumulative distance was already updated, so
                        // comparisons for later floors stay correct.
                        continue;
                    }
                }

                // floorType and floor1 are fresh in each iteration. floor1 stays null if no
                // profile branch below matches, and the post-creation block then skips this pair.
                FloorType floorType = null;
                Floor floor1 = null;

                // The far entry's floor type takes precedence, and the near entry's is used only
                // when the far one has none. If both are null, reading floorType.Id for
                // Floor.Create throws a NullReferenceException.
                if (_floorContourPointsCollection[i + 1].floorType != null)
                {
                    floorType = _floorContourPointsCollection[i + 1].floorType;
                }
                else
                {
                    floorType = _floorContourPointsCollection[i].floorType;
                }

                // When _notParallel is false, every pair uses the same four-corner outline without
                // inspecting fieldPoint, lastPoint or the other optional points. All later
                // branches apply only when _notParallel is true. They choose the outline from
                // which optional points each entry carries, and the first matching condition wins.
                if (_notParallel == false)
                {
                    curveArray.Clear();
                    // Outline points in the order passed: near bottom, near top, no third point,
                    // far top, far bottom. The returned CurveArray replaces the working one and is
                    // converted with ToCurveLoopList into the loop list Floor.Create takes.
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].top, _floorContourPointsCollection[i + 1].bottom);
                    // Creates the floor element on the insertion level with the chosen type. This
                    // is the document change that needs the caller's transaction. The new
                    // element's id becomes smartFloorId below, linking the stored metadata to this
                    // element.
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);
                    curveArray.Clear();

                    // A collection of exactly two entries yields one floor, which borders all four
                    // supports. Base, end, layout beginning and layout end are therefore all
                    // recorded.
                    if (i == 0 && _floorContourPointsCollection.Count == 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        // castFloor comes from the far entry, not the near one. The same far-entry
                        // flag later decides whether void spaces are inserted into this floor.
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        // Ties the stored metadata to the element just created, using the same
                        // IntOrLong conversion as the support ids.
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        // floorWidth is this pair's own gap. Example: the third floor in a run
                        // with gaps 1.2, 1.2 and 0.8 gets 0.8. The same value is later written to
                        // the width shared parameter.
                        genInformation.floorWidth = spacingDistances[i];
                        // floorDistance is the running total up to this floor's far edge, e.g. 3.2
                        // for that third floor. In distance mode it is the value that matched
                        // boundingDistance.
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        // numberOfFloors is copied from the insertion settings rather than counted
                        // here. In distance mode, where only one floor is built, it still holds
                        // the configured total.
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        // Each support record stores the element id, the matching imposition from
                        // _insertionInformation as its offset, the element's category name, and
                        // the element's Name as its type. Coordinates and wall data are added only
                        // after the floor exists.
                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        // The base offset is baseImposition as set in the insertion settings; the
                        // other supports use their own imposition fields in the same way.
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        // The end support record is filled the same way, from endSupport and
                        // endImposition.
                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        // The layout beginning record uses layoutBeginingSupport and
                        // layoutBeginingImposition. It is filled only for floors that border the
                        // layout start.
                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        // The layout end record uses layoutEndSupport and layoutEndImposition. It
                        // is filled only for floors that border the layout end.
                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        // The shared originalSupports record is passed to every SmartFloor, so all
                        // floors from one insertion carry the same copy of the supports as they
                        // were at the start.
                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else if (i == 0)
                    {
                        // First of several floors. It borders the layout beginning support but not
                        // the layout end, so layoutEndSupport is set to null below.
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        // A null record means this floor does not store the layout end support.
                        // SmartFloor receives the null as is.
                        layoutEndSupport = null;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else if (i == _floorContourPointsCollection.Count - 2)
                    {
                        // Last floor: with Count entries the final pair has i = Count - 2, e.g. i
                        // = 2 for four entries. It records the layout end support and not the
                        // layout beginning.
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        // The last floor does not border the layout beginning, so that record is
                        // null.
                        layoutBeginigSupport = null;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else
                    {
                        // Middle floors border neither layout support. Only base and end are
                        // recorded, and both layout records are set to null.
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = null;

                        layoutEndSupport = null;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint == default &&
                    _floorContourPointsCollection[i].lastPoint == default && _floorContourPointsCollection[i].topOrBottomPoint == default &&
                    _floorContourPointsCollection[i + 1].bottom != null && _floorContourPointsCollection[i + 1].top != null && _floorContourPointsCollection[i + 1].fieldPoint == default &&
                    _floorContourPointsCollection[i + 1].lastPoint == default && _floorContourPointsCollection[i + 1].topOrBottomPoint == default)
                {
                    // Non-parallel case where both entries carry only bottom and top, with none of
                    // fieldPoint, lastPoint or topOrBottomPoint set on either. The outline is the
                    // same four corners as in the parallel case. Here and in the later conditions,
                    // comparing a point with default and comparing it with null are the same test,
                    // because these points are reference values.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].top, _floorContourPointsCollection[i + 1].bottom);
                    // This is the only branch that checks whether CreateProfile returned any
                    // curves. With an empty array no floor is created, and floor1 and floor stay
                    // null. The iteration then reaches only the regeneration and the reset of
                    // spacingInformation.
                    if (curveArray.Size > 0)
                    {
                        floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                        // Support assignment by position repeats the parallel rules: a single
                        // floor gets all four supports, the first of several gets the layout
                        // beginning, the last gets the layout end, and middle floors get neither.
                        if (i == 0 && _floorContourPointsCollection.Count == 2)
                        {
                            FloorGeneralInformation genInformation = new FloorGeneralInformation();
                            genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                            genInformation.smartFloorId = floor1.Id.IntOrLong();
                            genInformation.smartFloorLevel = _insertionInformation.level.Name;
                            genInformation.floorWidth = spacingDistances[i];
                            genInformation.floorDistance = distance;
                            genInformation.groupName = _groupId;
                            genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                            baseSupport = new BaseSupport();
                            baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                            baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                            baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                            baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                            endSupport = new EndSupport();
                            endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                            endSupport.endSupportOffset = _insertionInformation.endImposition;
                            endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                            endSupport.endSupportType = _insertionInformation.endSupport.Name;

                            layoutBeginigSupport = new LayoutBeginigSupport();
                            layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                            layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                            layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                            layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                            layoutEndSupport = new LayoutEndSupport();
                            layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                            layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                            layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                            layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                            floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                        }
                        else if (i == 0)
                        {
                            FloorGeneralInformation genInformation = new FloorGeneralInformation();
                            genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                            genInformation.smartFloorId = floor1.Id.IntOrLong();
                            genInformation.smartFloorLevel = _insertionInformation.level.Name;
                            genInformation.floorWidth = spacingDistances[i];
                            genInformation.floorDistance = distance;
                            genInformation.groupName = _groupId;
                            genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                            baseSupport = new BaseSupport();
                            baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                            baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                            baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                            baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                            endSupport = new EndSupport();
                            endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                            endSupport.endSupportOffset = _insertionInformation.endImposition;
                            endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                            endSupport.endSupportType = _insertionInformation.endSupport.Name;

                            layoutBeginigSupport = new LayoutBeginigSupport();
                            layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                            layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                            layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                            layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                            layoutEndSupport = null;

                            floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                        }
                        else if (i == _floorContourPointsCollection.Count - 2)
                        {
                            FloorGeneralInformation genInformation = new FloorGeneralInformation();
                            genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                            genInformation.smartFloorId = floor1.Id.IntOrLong();
                            genInformation.smartFloorLevel = _insertionInformation.level.Name;
                            genInformation.floorWidth = spacingDistances[i];
                            genInformation.floorDistance = distance;
                            genInformation.groupName = _groupId;
                            genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                            baseSupport = new BaseSupport();
                            baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                            baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                            baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                            baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                            endSupport = new EndSupport();
                            endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                            endSupport.endSupportOffset = _insertionInformation.endImposition;
                            endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                            endSupport.endSupportType = _insertionInformation.endSupport.Name;

                            layoutBeginigSupport = null;

                            layoutEndSupport = new LayoutEndSupport();
                            layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                            layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                            layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                            layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                            floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                        }
                        else
                        {
                            FloorGeneralInformation genInformation = new FloorGeneralInformation();
                            genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                            genInformation.smartFloorId = floor1.Id.IntOrLong();
                            genInformation.smartFloorLevel = _insertionInformation.level.Name;
                            genInformation.floorWidth = spacingDistances[i];
                            genInformation.floorDistance = distance;
                            genInformation.groupName = _groupId;
                            genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                            baseSupport = new BaseSupport();
                            baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                            baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                            baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                            baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                            endSupport = new EndSupport();
                            endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                            endSupport.endSupportOffset = _insertionInformation.endImposition;
                            endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                            endSupport.endSupportType = _insertionInformation.endSupport.Name;

                            layoutBeginigSupport = null;

                            layoutEndSupport = null;

                            floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                        }
                    }
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint == default &&
                    _floorContourPointsCollection[i].lastPoint == default && _floorContourPointsCollection[i].topOrBottomPoint == default &&
                    _floorContourPointsCollection[i + 1].bottom != null && _floorContourPointsCollection[i + 1].top != null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint == default && _floorContourPointsCollection[i + 1].topOrBottomPoint != null &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.X) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Y) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Z) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.X) - Math.Abs(_floorContourPointsCollection[i + 1].topOrBottomPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Y) - Math.Abs(_floorContourPointsCollection[i + 1].topOrBottomPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Z) - Math.Abs(_floorContourPointsCollection[i + 1].topOrBottomPoint.Z)) < 0.001)
                {
                    // The far entry has a top plus a fieldPoint and a topOrBottomPoint that both
                    // lie on that top. The checks compare absolute values per axis within 0.001.
                    // Example: top (2.0, -3.0, 1.0) against fieldPoint (2.0005, -3.0, 1.0) gives
                    // differences 0.0005, 0 and 0, so it passes. A point with X = -2.0 would also
                    // pass, because signs are dropped before comparing. The outline remains the
                    // plain four-corner shape from bottoms and tops.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].top, _floorContourPointsCollection[i + 1].bottom);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    // Support rules for this shape follow the parallel case: all four for a single
                    // floor, the layout beginning for the first, the layout end for the last, and
                    // neither for middle floors.
                    if (i == 0 && _floorContourPointsCollection.Count == 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else if (i == 0)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = null;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else if (i == _floorContourPointsCollection.Count - 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = null;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = null;

                        layoutEndSupport = null;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == default && _floorContourPointsCollection[i].topOrBottomPoint != null &&
                    _floorContourPointsCollection[i + 1].bottom != null && _floorContourPointsCollection[i + 1].top == null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint == default && _floorContourPointsCollection[i + 1].topOrBottomPoint == default &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].top.X) - Math.Abs(_floorContourPointsCollection[i].fieldPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].top.Y) - Math.Abs(_floorContourPointsCollection[i].fieldPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].top.Z) - Math.Abs(_floorContourPointsCollection[i].fieldPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].top.X) - Math.Abs(_floorContourPointsCollection[i].topOrBottomPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].top.Y) - Math.Abs(_floorContourPointsCollection[i].topOrBottomPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].top.Z) - Math.Abs(_floorContourPointsCollection[i].topOrBottomPoint.Z)) < 0.001)
                {
                    // The near entry has a top, with its fieldPoint and topOrBottomPoint
                    // coinciding with that top. The far entry has no top but does have a
                    // fieldPoint. The far fieldPoint takes the place of the far top, giving near
                    // bottom, near top, far fieldPoint and far bottom. The far entry must not
                    // carry lastPoint or topOrBottomPoint for this match.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].fieldPoint, _floorContourPointsCollection[i + 1].bottom);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    // A single floor still records all four supports. In any other position,
                    // whether first, middle or last, this shape records base and layout end only.
                    if (i == 0 && _floorContourPointsCollection.Count == 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        // Outside the single-floor case, this shape stores no end record. The end
                        // coordinates and wall data are therefore not copied for it after
                        // creation.
                        endSupport = null;

                        layoutBeginigSupport = null;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == default && _floorContourPointsCollection[i].topOrBottomPoint != null &&
                    _floorContourPointsCollection[i + 1].bottom != null && _floorContourPointsCollection[i + 1].top == null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint == default &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].top.X) - Math.Abs(_floorContourPointsCollection[i].fieldPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].top.Y) - Math.Abs(_floorContourPointsCollection[i].fieldPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].top.Z) - Math.Abs(_floorContourPointsCollection[i].fieldPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].top.X) - Math.Abs(_floorContourPointsCollection[i].topOrBottomPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].top.Y) - Math.Abs(_floorContourPointsCollection[i].topOrBottomPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].top.Z) - Math.Abs(_floorContourPointsCollection[i].topOrBottomPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.X) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Y) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Z) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.X) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Y) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Z) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Z)) < 0.001)
                {
                    // The near entry is as in the previous shape. The far entry has no top, and
                    // its fieldPoint and lastPoint both coincide with its bottom, within 0.001 per
                    // absolute coordinate. The far side collapses to lastPoint, so only three
                    // points are named: near bottom, near top and far lastPoint, with the third
                    // and fifth slots null.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].lastPoint, null);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    // There are no position sub-cases here. Whatever its index, this floor records
                    // base and layout end supports and null for end and layout beginning.
                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = new BaseSupport();
                    baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                    baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                    baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                    baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                    endSupport = null;

                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top == null && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == default && _floorContourPointsCollection[i].topOrBottomPoint == default &&
                    _floorContourPointsCollection[i + 1].bottom != null && _floorContourPointsCollection[i + 1].top == null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint == default &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.X) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Y) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Z) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.X) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Y) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Z) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Z)) < 0.001)
                {
                    // The near entry has bottom and fieldPoint but no top. The far entry has
                    // bottom, fieldPoint and lastPoint, with the last two coinciding with its
                    // bottom. The near fieldPoint stands in for the missing top, and the far side
                    // is reduced to its lastPoint: near bottom, near fieldPoint, far lastPoint.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].fieldPoint, null, _floorContourPointsCollection[i + 1].lastPoint, null);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = new BaseSupport();
                    baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                    baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                    baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                    baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                    // As in the previous three-point shape, only base and layout end are stored,
                    // regardless of the floor's position in the run.
                    endSupport = null;

                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint == default &&
                    _floorContourPointsCollection[i].lastPoint == default && _floorContourPointsCollection[i].topOrBottomPoint == default && _floorContourPointsCollection[i].topOrBottomPointIntersection == default &&
                    _floorContourPointsCollection[i + 1].bottom != null && _floorContourPointsCollection[i + 1].top == null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint == default && _floorContourPointsCollection[i + 1].topOrBottomPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPointIntersection != null)
                {
                    // The near entry has only bottom and top. The far entry has no top but carries
                    // bottom, fieldPoint, topOrBottomPoint and topOrBottomPointIntersection,
                    // without lastPoint. All five profile slots are filled: near bottom, near top,
                    // far topOrBottomPoint, far fieldPoint and far bottom. No coincidence tests
                    // are made for this shape.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, _floorContourPointsCollection[i + 1].topOrBottomPoint, _floorContourPointsCollection[i + 1].fieldPoint, _floorContourPointsCollection[i + 1].bottom);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = new BaseSupport();
                    baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                    baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                    baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                    baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                    endSupport = new EndSupport();
                    endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                    endSupport.endSupportOffset = _insertionInformation.endImposition;
                    endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                    endSupport.endSupportType = _insertionInformation.endSupport.Name;

                    // This shape records base, end and layout end for every position, including a
                    // first or single floor, and never the layout beginning.
                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint == default &&
                    _floorContourPointsCollection[i].lastPoint == default && _floorContourPointsCollection[i].topOrBottomPoint == default && _floorContourPointsCollection[i].topOrBottomPointIntersection == default &&
                    _floorContourPointsCollection[i + 1].bottom != null && _floorContourPointsCollection[i + 1].top == null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPointIntersection != null)
                {
                    // Same near entry, but the far entry additionally has lastPoint. The far
                    // fieldPoint is left out of the outline, which runs near bottom, near top, far
                    // topOrBottomPoint and far bottom.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].topOrBottomPoint, _floorContourPointsCollection[i + 1].bottom);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    // A single floor records all four supports; any other position records base,
                    // end and layout end, with the layout beginning set to null.
                    if (i == 0 && _floorContourPointsCollection.Count == 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = null;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint == default &&
                    _floorContourPointsCollection[i].lastPoint == default && _floorContourPointsCollection[i].topOrBottomPoint == default && _floorContourPointsCollection[i].topOrBottomPointIntersection == default &&
                    _floorContourPointsCollection[i + 1].bottom != null && _floorContourPointsCollection[i + 1].top == null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint == default && _floorContourPointsCollection[i + 1].topOrBottomPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPointIntersection != null)
                {
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, _floorContourPointsCollection[i + 1].topOrBottomPoint, _floorContourPointsCollection[i + 1].fieldPoint, _floorContourPointsCollection[i + 1].bottom);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    if (i == 0 && _floorContourPointsCollection.Count == 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else if (i == 0 && _floorContourPointsCollection.Count != 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = null;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = null;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint == null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint == null && _floorContourPointsCollection[i].topOrBottomPointIntersection == null &&
                    _floorContourPointsCollection[i + 1].bottom != null && _floorContourPointsCollection[i + 1].top == null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPointIntersection != null &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.X) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Y) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Z) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.X) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Y) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Z) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].topOrBottomPoint.X) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.X)) > 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].topOrBottomPoint.Y) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Y)) > 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].topOrBottomPoint.Z) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Z)) > 0.001)
                {
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, _floorContourPointsCollection[i + 1].topOrBottomPoint, _floorContourPointsCollection[i + 1].fieldPoint, _floorContourPointsCollection[i + 1].bottom);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    if (i == 0 && _floorContourPointsCollection.Count == 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = null;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top == null && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint != null &&
                    _floorContourPointsCollection[i + 1].bottom != null && _floorContourPointsCollection[i + 1].top == null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint == null && _floorContourPointsCollection[i + 1].topOrBottomPoint == null)
                {
                    // The near entry has no top but has fieldPoint and topOrBottomPoint; the far
                    // entry has bottom and fieldPoint only. fieldPoint replaces top on both sides:
                    // near bottom, near fieldPoint, far fieldPoint and far bottom. No coincidence
                    // tests are made, and topOrBottomPointIntersection is not checked for either
                    // entry.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].fieldPoint, null, _floorContourPointsCollection[i + 1].fieldPoint, _floorContourPointsCollection[i + 1].bottom);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    // A single floor records all four supports; otherwise this shape stores base
                    // and layout end only.
                    if (i == 0 && _floorContourPointsCollection.Count == 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = null;

                        layoutBeginigSupport = null;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top == default && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == default && _floorContourPointsCollection[i].topOrBottomPoint == default &&
                    _floorContourPointsCollection[i + 1].bottom != null && _floorContourPointsCollection[i + 1].top == default && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint == default && _floorContourPointsCollection[i + 1].topOrBottomPoint == default)
                {
                    // Both entries have bottom and fieldPoint and none of the other tested points.
                    // Unlike the previous shape, the near entry has no topOrBottomPoint. The
                    // outline is the same quadrilateral, with fieldPoint standing in for top on
                    // both sides.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].fieldPoint, null, _floorContourPointsCollection[i + 1].fieldPoint, _floorContourPointsCollection[i + 1].bottom);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    // Support rules match the previous shape: all four for a single floor, and
                    // base and layout end in any other position.
                    if (i == 0 && _floorContourPointsCollection.Count == 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = null;

                        layoutBeginigSupport = null;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top == default && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == default && _floorContourPointsCollection[i].topOrBottomPoint == default &&
                    _floorContourPointsCollection[i].topOrBottomPointIntersection == default && _floorContourPointsCollection[i + 1].bottom == default &&
                    _floorContourPointsCollection[i + 1].top == default && _floorContourPointsCollection[i + 1].fieldPoint == default &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint == default &&
                    _floorContourPointsCollection[i + 1].topOrBottomPointIntersection == default)
                {
                    // The near entry has bottom and fieldPoint. The far entry carries only
                    // lastPoint, with bottom, top, fieldPoint and topOrBottomPoint all absent.
                    // Three points are named: near bottom, near fieldPoint and far lastPoint.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].fieldPoint, null, _floorContourPointsCollection[i + 1].lastPoint, null);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    // Whatever its position, this floor records base and layout end supports, with
                    // end and layout beginning null.
                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = new BaseSupport();
                    baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                    baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                    baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                    baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                    endSupport = null;

                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top == default && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == default && _floorContourPointsCollection[i].topOrBottomPoint != null && _floorContourPointsCollection[i].topOrBottomPointIntersection != null &&
                    _floorContourPointsCollection[i + 1].bottom == default && _floorContourPointsCollection[i + 1].top == default && _floorContourPointsCollection[i + 1].fieldPoint == default &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint == default && _floorContourPointsCollection[i + 1].topOrBottomPointIntersection == default)
                {
                    // Like the previous shape, but the near entry also carries topOrBottomPoint
                    // and topOrBottomPointIntersection. Neither enters the outline, which is still
                    // near bottom, near fieldPoint and far lastPoint, and base and layout end are
                    // recorded.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].fieldPoint, null, _floorContourPointsCollection[i + 1].lastPoint, null);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = new BaseSupport();
                    baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                    baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                    baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                    baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                    endSupport = null;

                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint == default &&
                    _floorContourPointsCollection[i].lastPoint == default && _floorContourPointsCollection[i].topOrBottomPoint == default &&
                    _floorContourPointsCollection[i].topOrBottomPointIntersection == default && _floorContourPointsCollection[i + 1].bottom == default &&
                    _floorContourPointsCollection[i + 1].top == default && _floorContourPointsCollection[i + 1].fieldPoint == default &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPointIntersection != null)
                {
                    // The near entry has only bottom and top. The far entry has just lastPoint,
                    // topOrBottomPoint and topOrBottomPointIntersection. The outline runs near
                    // bottom, near top, far topOrBottomPoint and far lastPoint.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].topOrBottomPoint, _floorContourPointsCollection[i + 1].lastPoint);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    // A single floor records all four supports; otherwise base, end and layout
                    // end, with the layout beginning null.
                    if (i == 0 && _floorContourPointsCollection.Count == 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = null;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top == null && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint != null && _floorContourPointsCollection[i].topOrBottomPointIntersection != null &&
                    _floorContourPointsCollection[i + 1].bottom != null && _floorContourPointsCollection[i + 1].top == null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint == null &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.X) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Y) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Z) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.X) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Y) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Z) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Z)) < 0.001)
                {
                    // The near entry has no top but has fieldPoint, topOrBottomPoint and
                    // topOrBottomPointIntersection. The far entry's fieldPoint and lastPoint
                    // coincide with its bottom, within 0.001 per absolute coordinate. The outline
                    // keeps three points: near bottom, near fieldPoint and far lastPoint.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].fieldPoint, null, _floorContourPointsCollection[i + 1].lastPoint, null);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    // This shape records base and layout end supports for every position.
                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = new BaseSupport();
                    baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                    baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                    baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                    baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                    endSupport = null;

                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint != null &&
                    _floorContourPointsCollection[i + 1].bottom == null && _floorContourPointsCollection[i + 1].top != null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint == null && _floorContourPointsCollection[i + 1].topOrBottomPoint == null &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].bottom.X) - Math.Abs(_floorContourPointsCollection[i].fieldPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].bottom.Y) - Math.Abs(_floorContourPointsCollection[i].fieldPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].bottom.Z) - Math.Abs(_floorContourPointsCollection[i].fieldPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].bottom.X) - Math.Abs(_floorContourPointsCollection[i].topOrBottomPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].bottom.Y) - Math.Abs(_floorContourPointsCollection[i].topOrBottomPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].bottom.Z) - Math.Abs(_floorContourPointsCollection[i].topOrBottomPoint.Z)) < 0.001)
                {
                    // Top-side counterpart of the bottom-side shapes. The near entry's fieldPoint
                    // and topOrBottomPoint coincide with its bottom, and the far entry has top and
                    // fieldPoint but no bottom. The far fieldPoint takes the far bottom's place:
                    // near bottom, near top, far top and far fieldPoint.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].top, _floorContourPointsCollection[i + 1].fieldPoint);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    // A single floor records all four supports. Otherwise this shape records end
                    // and layout end and sets base to null, the reverse of the bottom-side shapes.
                    // That null also skips the base coordinate copy after creation.
                    if (i == 0 && _floorContourPointsCollection.Count == 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = null;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = null;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint != null &&
                    _floorContourPointsCollection[i + 1].bottom == null && _floorContourPointsCollection[i + 1].top != null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint == null &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].bottom.X) - Math.Abs(_floorContourPointsCollection[i].fieldPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].bottom.Y) - Math.Abs(_floorContourPointsCollection[i].fieldPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].bottom.Z) - Math.Abs(_floorContourPointsCollection[i].fieldPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].bottom.X) - Math.Abs(_floorContourPointsCollection[i].topOrBottomPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].bottom.Y) - Math.Abs(_floorContourPointsCollection[i].topOrBottomPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i].bottom.Z) - Math.Abs(_floorContourPointsCollection[i].topOrBottomPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.X) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Y) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Z) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.X) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Y) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Z) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Z)) < 0.001)
                {
                    // The near entry is as in the previous shape. The far entry has top,
                    // fieldPoint and lastPoint, the last two coinciding with its top. The outline
                    // closes on the far lastPoint after near bottom and near top. This floor
                    // records end and layout end only, with base null, whatever its position.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].lastPoint, null);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = null;

                    endSupport = new EndSupport();
                    endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                    endSupport.endSupportOffset = _insertionInformation.endImposition;
                    endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                    endSupport.endSupportType = _insertionInformation.endSupport.Name;

                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }
                else if (_floorContourPointsCollection[i].bottom == null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint == null &&
                    _floorContourPointsCollection[i + 1].bottom == null && _floorContourPointsCollection[i + 1].top != null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint == null &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.X) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Y) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Z) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.X) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Y) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Z) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Z)) < 0.001)
                {
                    // The near entry has top and fieldPoint but no bottom, and the far entry's
                    // fieldPoint and lastPoint coincide with its top. The near fieldPoint stands
                    // in for the missing bottom and comes first: near fieldPoint, near top and far
                    // lastPoint. End and layout end are recorded, and base is null.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].fieldPoint, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].lastPoint, null);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = null;

                    endSupport = new EndSupport();
                    endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                    endSupport.endSupportOffset = _insertionInformation.endImposition;
                    endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                    endSupport.endSupportType = _insertionInformation.endSupport.Name;

                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint == null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint == null && _floorContourPointsCollection[i].topOrBottomPointIntersection == null &&
                    _floorContourPointsCollection[i + 1].bottom == null && _floorContourPointsCollection[i + 1].top != null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint == null && _floorContourPointsCollection[i + 1].topOrBottomPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPointIntersection != null)
                {
                    // The near entry has only bottom and top. The far entry has no bottom but has
                    // top, fieldPoint, topOrBottomPoint and topOrBottomPointIntersection, without
                    // lastPoint. All five slots are filled: near bottom, near top, far top, far
                    // fieldPoint and far topOrBottomPoint. Base, end and layout end are recorded
                    // in every position.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, _floorContourPointsCollection[i + 1].top, _floorContourPointsCollection[i + 1].fieldPoint, _floorContourPointsCollection[i + 1].topOrBottomPoint);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = new BaseSupport();
                    baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                    baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                    baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                    baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                    endSupport = new EndSupport();
                    endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                    endSupport.endSupportOffset = _insertionInformation.endImposition;
                    endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                    endSupport.endSupportType = _insertionInformation.endSupport.Name;

                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint == null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint == null && _floorContourPointsCollection[i].topOrBottomPointIntersection == null &&
                    _floorContourPointsCollection[i + 1].bottom == null && _floorContourPointsCollection[i + 1].top != null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPointIntersection != null)
                {
                    // As the previous shape, but the far entry also has lastPoint. The far
                    // fieldPoint is dropped, and the outline runs near bottom, near top, far top
                    // and far topOrBottomPoint.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].top, _floorContourPointsCollection[i + 1].topOrBottomPoint);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    // A single floor records all four supports; any other position records base,
                    // end and layout end.
                    if (i == 0 && _floorContourPointsCollection.Count == 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = null;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint == null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint == null && _floorContourPointsCollection[i].topOrBottomPointIntersection == null &&
                    _floorContourPointsCollection[i + 1].bottom == null && _floorContourPointsCollection[i + 1].top != null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint == null && _floorContourPointsCollection[i + 1].topOrBottomPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPointIntersection != null)
                {
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, _floorContourPointsCollection[i + 1].top, _floorContourPointsCollection[i + 1].fieldPoint, _floorContourPointsCollection[i + 1].topOrBottomPoint);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = new BaseSupport();
                    baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                    baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                    baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                    baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                    endSupport = new EndSupport();
                    endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                    endSupport.endSupportOffset = _insertionInformation.endImposition;
                    endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                    endSupport.endSupportType = _insertionInformation.endSupport.Name;

                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint == null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint == null && _floorContourPointsCollection[i].topOrBottomPointIntersection == null &&
                    _floorContourPointsCollection[i + 1].bottom == null && _floorContourPointsCollection[i + 1].top != null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPointIntersection != null &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.X) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Y) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Z) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.X) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Y) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Z) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].topOrBottomPoint.X) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.X)) > 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].topOrBottomPoint.Y) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Y)) > 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].topOrBottomPoint.Z) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Z)) > 0.001)
                {
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, _floorContourPointsCollection[i + 1].top, _floorContourPointsCollection[i + 1].fieldPoint, _floorContourPointsCollection[i + 1].topOrBottomPoint);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = new BaseSupport();
                    baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                    baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                    baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                    baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                    endSupport = new EndSupport();
                    endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                    endSupport.endSupportOffset = _insertionInformation.endImposition;
                    endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                    endSupport.endSupportType = _insertionInformation.endSupport.Name;

                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }
                else if (_floorContourPointsCollection[i].bottom == null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint != null &&
                    _floorContourPointsCollection[i + 1].bottom == null && _floorContourPointsCollection[i + 1].top != null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint == null && _floorContourPointsCollection[i + 1].topOrBottomPoint == null)
                {
                    // Both entries have top and fieldPoint but no bottom, and the near one also
                    // has topOrBottomPoint. fieldPoint replaces bottom on both sides: near
                    // fieldPoint, near top, far top and far fieldPoint.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].fieldPoint, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].top, _floorContourPointsCollection[i + 1].fieldPoint);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    // A single floor records all four supports. Otherwise end and layout end are
                    // recorded, and base is null.
                    if (i == 0 && _floorContourPointsCollection.Count == 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = null;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = null;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                }
                else if (_floorContourPointsCollection[i].bottom == null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint == null &&
                    _floorContourPointsCollection[i + 1].bottom == null && _floorContourPointsCollection[i + 1].top != null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint == null && _floorContourPointsCollection[i + 1].topOrBottomPoint == null)
                {
                    // Same outline as the previous shape, for pairs where the near entry has no
                    // topOrBottomPoint: near fieldPoint, near top, far top and far fieldPoint.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].fieldPoint, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].top, _floorContourPointsCollection[i + 1].fieldPoint);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    // Support rules match the previous shape: all four for a single floor, and end
                    // and layout end otherwise.
                    if (i == 0 && _floorContourPointsCollection.Count == 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = null;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = null;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                }
                else if (_floorContourPointsCollection[i].bottom == default && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == default && _floorContourPointsCollection[i].topOrBottomPoint == default &&
                    _floorContourPointsCollection[i].topOrBottomPointIntersection == default && _floorContourPointsCollection[i + 1].bottom == default &&
                    _floorContourPointsCollection[i + 1].top == default && _floorContourPointsCollection[i + 1].fieldPoint == default &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint == default &&
                    _floorContourPointsCollection[i + 1].topOrBottomPointIntersection == default)
                {
                    // The near entry has top and fieldPoint only, and the far entry has just
                    // lastPoint. Three points are named: near fieldPoint, near top and far
                    // lastPoint. End and layout end are recorded, and base is null.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].fieldPoint, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].lastPoint, null);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = null;

                    endSupport = new EndSupport();
                    endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                    endSupport.endSupportOffset = _insertionInformation.endImposition;
                    endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                    endSupport.endSupportType = _insertionInformation.endSupport.Name;

                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }
                else if (_floorContourPointsCollection[i].bottom == default && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == default && _floorContourPointsCollection[i].topOrBottomPoint != null && _floorContourPointsCollection[i].topOrBottomPointIntersection != null &&
                    _floorContourPointsCollection[i + 1].bottom == default && _floorContourPointsCollection[i + 1].top == default && _floorContourPointsCollection[i + 1].fieldPoint == default &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint == default && _floorContourPointsCollection[i + 1].topOrBottomPointIntersection == default)
                {
                    // As the previous shape, but the near entry also has topOrBottomPoint and
                    // topOrBottomPointIntersection. These do not enter the outline, and the same
                    // end and layout end records are kept.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].fieldPoint, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].lastPoint, null);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = null;

                    endSupport = new EndSupport();
                    endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                    endSupport.endSupportOffset = _insertionInformation.endImposition;
                    endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                    endSupport.endSupportType = _insertionInformation.endSupport.Name;

                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint == default &&
                    _floorContourPointsCollection[i].lastPoint == default && _floorContourPointsCollection[i].topOrBottomPoint == default &&
                    _floorContourPointsCollection[i].topOrBottomPointIntersection == default && _floorContourPointsCollection[i + 1].bottom == default &&
                    _floorContourPointsCollection[i + 1].top == default && _floorContourPointsCollection[i + 1].fieldPoint == default &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint != null &&
                    _floorContourPointsCollection[i + 1].topOrBottomPointIntersection != null)
                {
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].topOrBottomPoint, _floorContourPointsCollection[i + 1].lastPoint);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    if (i == 0 && _floorContourPointsCollection.Count == 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = null;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                }
                else if (_floorContourPointsCollection[i].bottom == null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint != null && _floorContourPointsCollection[i].topOrBottomPointIntersection != null &&
                    _floorContourPointsCollection[i + 1].bottom == null && _floorContourPointsCollection[i + 1].top != null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint == null &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.X) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Y) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Z) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.X) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Y) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].top.Z) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Z)) < 0.001)
                {
                    // The near entry has top, fieldPoint, topOrBottomPoint and its intersection
                    // point, but no bottom. The far entry's fieldPoint and lastPoint coincide with
                    // its top. The outline is near fieldPoint, near top and far lastPoint. End and
                    // layout end are recorded, and base is null.
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].fieldPoint, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].lastPoint, null);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = null;

                    endSupport = new EndSupport();
                    endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                    endSupport.endSupportOffset = _insertionInformation.endImposition;
                    endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                    endSupport.endSupportType = _insertionInformation.endSupport.Name;

                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint == null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint == null && _floorContourPointsCollection[i].topOrBottomPointIntersection == null &&
                    _floorContourPointsCollection[i + 1].bottom != null && _floorContourPointsCollection[i + 1].top == null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPointIntersection != null)
                {
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, null, _floorContourPointsCollection[i + 1].topOrBottomPoint, _floorContourPointsCollection[i + 1].lastPoint);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    if (i == 0 && _floorContourPointsCollection.Count == 2)
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = new LayoutBeginigSupport();
                        layoutBeginigSupport.layoutBeginingId = _insertionInformation.layoutBeginingSupport.Id.IntOrLong();
                        layoutBeginigSupport.layoutBeginingOffset = _insertionInformation.layoutBeginingImposition;
                        layoutBeginigSupport.layoutBeginingCategory = _insertionInformation.layoutBeginingSupport.Category.Name;
                        layoutBeginigSupport.layoutBeginingType = _insertionInformation.layoutBeginingSupport.Name;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                    else
                    {
                        FloorGeneralInformation genInformation = new FloorGeneralInformation();
                        genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                        genInformation.smartFloorId = floor1.Id.IntOrLong();
                        genInformation.smartFloorLevel = _insertionInformation.level.Name;
                        genInformation.floorWidth = spacingDistances[i];
                        genInformation.floorDistance = distance;
                        genInformation.groupName = _groupId;
                        genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                        baseSupport = new BaseSupport();
                        baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                        baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                        baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                        baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                        endSupport = new EndSupport();
                        endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                        endSupport.endSupportOffset = _insertionInformation.endImposition;
                        endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                        endSupport.endSupportType = _insertionInformation.endSupport.Name;

                        layoutBeginigSupport = null;

                        layoutEndSupport = new LayoutEndSupport();
                        layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                        layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                        layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                        layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                        floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                    }
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top != null && _floorContourPointsCollection[i].fieldPoint == null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint == null && _floorContourPointsCollection[i].topOrBottomPointIntersection == null &&
                    _floorContourPointsCollection[i + 1].bottom != null && _floorContourPointsCollection[i + 1].top == null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint == null && _floorContourPointsCollection[i + 1].topOrBottomPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPointIntersection != null)
                {
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].top, _floorContourPointsCollection[i + 1].topOrBottomPoint, _floorContourPointsCollection[i + 1].fieldPoint, _floorContourPointsCollection[i + 1].bottom);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = new BaseSupport();
                    baseSupport.baseSupportId = _insertionInformation.baseSupport.Id.IntOrLong();
                    baseSupport.baseSupportOffset = _insertionInformation.baseImposition;
                    baseSupport.baseSupportCategory = _insertionInformation.baseSupport.Category.Name;
                    baseSupport.baseSupportType = _insertionInformation.baseSupport.Name;

                    endSupport = new EndSupport();
                    endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                    endSupport.endSupportOffset = _insertionInformation.endImposition;
                    endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                    endSupport.endSupportType = _insertionInformation.endSupport.Name;

                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }
                else if (_floorContourPointsCollection[i].bottom != null && _floorContourPointsCollection[i].top == null && _floorContourPointsCollection[i].fieldPoint != null &&
                    _floorContourPointsCollection[i].lastPoint == null && _floorContourPointsCollection[i].topOrBottomPoint != null && _floorContourPointsCollection[i].topOrBottomPointIntersection != null &&
                    _floorContourPointsCollection[i + 1].bottom != null && _floorContourPointsCollection[i + 1].top == null && _floorContourPointsCollection[i + 1].fieldPoint != null &&
                    _floorContourPointsCollection[i + 1].lastPoint != null && _floorContourPointsCollection[i + 1].topOrBottomPoint == null &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.X) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Y) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Z) - Math.Abs(_floorContourPointsCollection[i + 1].fieldPoint.Z)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.X) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.X)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Y) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Y)) < 0.001 &&
                    Math.Abs(Math.Abs(_floorContourPointsCollection[i + 1].bottom.Z) - Math.Abs(_floorContourPointsCollection[i + 1].lastPoint.Z)) < 0.001)
                {
                    curveArray.Clear();
                    curveArray = CreateProfile(_appCreation, _floorContourPointsCollection[i].bottom, _floorContourPointsCollection[i].fieldPoint, null, _floorContourPointsCollection[i + 1].lastPoint, null);
                    floor1 = Floor.Create(_document, curveArray.ToCurveLoopList(), floorType.Id, _insertionInformation.level.Id);

                    FloorGeneralInformation genInformation = new FloorGeneralInformation();
                    genInformation.castFloor = _floorContourPointsCollection[i + 1].castFloor;
                    genInformation.smartFloorId = floor1.Id.IntOrLong();
                    genInformation.smartFloorLevel = _insertionInformation.level.Name;
                    genInformation.floorWidth = spacingDistances[i];
                    genInformation.floorDistance = distance;
                    genInformation.groupName = _groupId;
                    genInformation.numberOfFloors = _insertionInformation.numberOfFloors;

                    baseSupport = null;

                    endSupport = new EndSupport();
                    endSupport.endSupportId = _insertionInformation.endSupport.Id.IntOrLong();
                    endSupport.endSupportOffset = _insertionInformation.endImposition;
                    endSupport.endSupportCategory = _insertionInformation.endSupport.Category.Name;
                    endSupport.endSupportType = _insertionInformation.endSupport.Name;

                    layoutBeginigSupport = null;

                    layoutEndSupport = new LayoutEndSupport();
                    layoutEndSupport.layoutEndId = _insertionInformation.layoutEndSupport.Id.IntOrLong();
                    layoutEndSupport.layoutEndOffset = _insertionInformation.layoutEndImposition;
                    layoutEndSupport.layoutEndCategory = _insertionInformation.layoutEndSupport.Category.Name;
                    layoutEndSupport.layoutEndType = _insertionInformation.layoutEndSupport.Name;

                    floor = new SmartFloor(genInformation, baseSupport, endSupport, layoutBeginigSupport, layoutEndSupport, originalSupports);
                }

                // Regenerates so that the new floor's geometry is available to
                // GetFloorBoundaryCurves below. It runs on every iteration that passed the
                // distance filter, including one where no branch matched.
                _document.Regenerate();
                // Everything from here on needs a created element. When no profile branch matched,
                // or the outline was empty, the iteration ends after resetting spacingInformation.
                if (floor1 != null)
                {
                    // Copies the starting coordinates into this floor's base record only when its
                    // branch recorded a base support. A null record, as in the top-side shapes,
                    // stays null. Layout support records get no coordinates here.
                    if (floor.baseSupport != null)
                    {
                        floor.baseSupport.baseSupportX1 = originalSupports.originalBaseSupportX1;
                        floor.baseSupport.baseSupportY1 = originalSupports.originalBaseSupportY1;
                        floor.baseSupport.baseSupportZ1 = originalSupports.originalBaseSupportZ1;
                        floor.baseSupport.baseSupportX2 = originalSupports.originalBaseSupportX2;
                        floor.baseSupport.baseSupportY2 = originalSupports.originalBaseSupportY2;
                        floor.baseSupport.baseSupportZ2 = originalSupports.originalBaseSupportZ2;
                        // Wall type and thickness are copied only for wall supports, matching the
                        // wall-only capture made before the loop.
                        if (_insertionInformation.baseSupport is Wall)
                        {
                            floor.baseSupport.baseSupportTypeId = originalSupports.originalBaseSupportTypeId;
                            floor.baseSupport.baseSupportThickness = originalSupports.originalBaseSupportThickness;
                        }
                    }
                    // Same copy for the end support, skipped wherever the branch set endSupport to
                    // null.
                    if (floor.endSupport != null)
                    {
                        floor.endSupport.endSupportX1 = originalSupports.originalEndSupportX1;
                        floor.endSupport.endSupportY1 = originalSupports.originalEndSupportY1;
                        floor.endSupport.endSupportZ1 = originalSupports.originalEndSupportZ1;
                        floor.endSupport.endSupportX2 = originalSupports.originalEndSupportX2;
                        floor.endSupport.endSupportY2 = originalSupports.originalEndSupportY2;
                        floor.endSupport.endSupportZ2 = originalSupports.originalEndSupportZ2;
                        if (_insertionInformation.endSupport is Wall)
                        {
                            floor.endSupport.endSupportTypeId = originalSupports.originalEndSupportTypeId;
                            floor.endSupport.endSupportThickness = originalSupports.originalEndSupportThickness;
                        }
                    }


                    // The width and length parameter names go into the general information so they
                    // are serialized with the floor. Any exception here is caught and ignored, and
                    // insertion continues.
                    try
                    {
                        floor.floorGeneralInformation.widthParameterName = _insertionInformation.widthParameterName;
                        floor.floorGeneralInformation.lengthParameterName = _insertionInformation.lengthParameterName;
                    }
                    catch { }

                    // Creation of the void
                    List<Curve> curves = FloorUtils.GetFloorBoundaryCurves(floor1);
                    // Void and span handling needs the boundary. A null or empty list skips it and
                    // leaves spacingInformation null, so floorLength is not taken from spacing
                    // data for this floor.
                    if (!CollectionUtils.IsNullOrEmptyIList(curves))
                    {
                        // The number of boundary curves, passed on to
                        // VoidSpacingInsertionPreparation as boundarySegments.
                        int boundarySegments = curves.Count;
                        FloorLinesRecognizer floorLinesRecognizer = new FloorLinesRecognizer();
                        // Picks the floor's reference lines from its boundary curves. It uses the
                        // level elevation, the base, end and field curves, the layout direction,
                        // and the two support angles in degrees computed before the loop.
                        FloorLines floorLines = floorLinesRecognizer.FindAppropriateLines(_uiApp, floor, _floorInformation.levelElevation, curves, _floorInformation.bas, _floorInformation.end, _floorInformation.direction, _floorInformation.field, alpha, beta);
                        // Span direction is set only when a first line was recognized. Otherwise
                        // this method leaves the floor's span direction as it was created.
                        if (floorLines != null && floorLines.firstLine != null)
                        {
                            SpanDirectionManager.SetSpanDirection(floor1, floorLines.firstLine, _document);
                        }

                        // Computes spacing data from the boundary count and the recognized lines.
                        // The spacingInformation passed in is always null here, because it is set
                        // only by this call and reset at the end of every processed iteration.
                        spacingInformation = GeneralSmartFloorFuctions.VoidSpacingInsertionPreparation(_appCreation, _applicationServices, spacingInformation, boundarySegments, floorLines);

                        // Voids go in only when the far entry is not a cast floor, void insertion
                        // was requested, and spacing data exists. Example: with inserVoidSpaces
                        // true, a pair whose far entry has castFloor true gets no void even when
                        // spacing data was computed.
                        if (_floorContourPointsCollection[i + 1].castFloor == false && _insertionInformation.inserVoidSpaces && spacingInformation != null)
                        {
                            // Inserts the void into floor1 at the computed position along
                            // _layoutDirection, with the computed length, using the selection
                            // loaded before the loop.
                            _insertVoidSpacing.InsertVoidSpace(spacingInformation.spacingPosition, _layoutDirection, floor1, spacingInformation.length);
                        }
                    }

                    if (spacingInformation != null)
                    {
                        // The computed length becomes the stored floorLength, which also feeds the
                        // length shared parameter below.
                        floor.floorGeneralInformation.floorLength = spacingInformation.length;
                    }

                    // Serializes the whole SmartFloor, including the shared OriginalSupports and
                    // this floor's support records. All edits to floor must come before this call,
                    // because later changes would not reach storage.
                    string xml = floor.SerializeXml();
                    // Stores the XML on the floor element under the schema GUID chosen before the
                    // loop, with the schema and field names given here. Every floor of this call
                    // uses the same GUID.
                    floor1.SetStringSchemaEntity(xml, "SmartFoorsSchema", GlobalParameters.SchemaGuid, "SmartFloorInformation");

                    try
                    {
                        // Width and length parameters are written only when a name was configured.
                        // Each write has its own try block, so a failure on width does not stop
                        // the length write.
                        if (_insertionInformation != null && !string.IsNullOrEmpty(_insertionInformation.widthParameterName))
                        {
                            try
                            {
                                // The lookup can return null, so the result is checked before use.
                                Parameter param = GeneralSmartFloorFuctions.GetSharedParameterFromElementByName(floor1, _insertionInformation.widthParameterName);

                                // Writes only to a writable parameter that stores a double; a
                                // same-named parameter of another storage type is left untouched.
                                if (param != null && !param.IsReadOnly && param.StorageType == StorageType.Double)
                                {
                                    // floorWidth is this pair's gap from spacingDistances, e.g.
                                    // 0.8 for the third floor in a run with gaps 1.2, 1.2 and 0.8.
                                    param.SetParameterValue(floor.floorGeneralInformation.floorWidth);
                                }
                            }
                            catch { }
                        }
                        if (_insertionInformation != null && !string.IsNullOrEmpty(_insertionInformation.lengthParameterName))
                        {
                            try
                            {
                                // Same lookup by name for the length parameter, with the same
                                // null, read-only and storage-type checks before writing.
                                Parameter param = GeneralSmartFloorFuctions.GetSharedParameterFromElementByName(floor1, _insertionInformation.lengthParameterName);

                                if (param != null && !param.IsReadOnly && param.StorageType == StorageType.Double)
                                {
                                    // floorLength is the value copied from spacingInformation
                                    // above. When no spacing data was produced, it holds whatever
                                    // the SmartFloor already had.
                                    param.SetParameterValue(floor.floorGeneralInformation.floorLength);
                                }
                            }
                            catch { }
                        }
                    }
                    catch { }

                    // In distance mode the loop ends after the first matching floor is stored. A
                    // match whose outline produced no element never reaches this check, so later
                    // floors are still tested against boundingDistance.
                    if (onlyAtDistance == true && modifiedAndCreated == true)
                    {
                        // Exposes the created floor to the caller through insertedFloor before
                        // leaving the loop.
                        insertedFloor = floor1;
                        break;
                    }

                    // Drops this floor's element reference and outline curves before the next pair
                    // is processed.
                    floor1 = null;
                    curveArray.Clear();
                }

                // Reset so the next floor starts without spacing data. This is why
                // VoidSpacingInsertionPreparation always receives null, and why a floor without
                // boundary curves never reuses another floor's length.
                spacingInformation = null;
            }
        }
    }
}
