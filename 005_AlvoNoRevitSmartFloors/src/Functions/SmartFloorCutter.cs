/*
 * Splits one Revit floor into two along the line of a reference element, and records support and
 * size data for each piece. CutFloor turns the reference element into an unbounded line at the
 * floor's elevation and intersects it with up to five floor edges from FloorLines. Only certain
 * crossing patterns on four- or five-edge outlines are accepted; these become two point profiles.
 * The method then creates two floors with the original type and level, deletes the original and
 * optionally places void spacing families. It writes width and length shared parameters and stores
 * each piece's serialized SmartFloor in extensible storage. Every rejection or failure ends in the
 * local CancelCut, which places void spacing on the uncut floor, sets the shared CutOK field to
 * false and returns false.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using AlvoNo.Geometry; 
using AlvoNo.Geometry.Extensions;
using AlvoNo.Utilities;
using AppDomainUtils = AlvoNo.Utilities.AppDomainUtils;
using AlvoNo.ElementUtils;
using AlvoNo.Revit.UnitUtilities;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Utilities.Extensions;
using AlvoNo.ElementUtils.ExtensibleStorageUtils;
namespace AlvoNo.Revit.SmartFloors.Functions
{
    /// <summary>
    /// Splits a floor at a reference element; its only state is the CutOK flag, which holds the
    /// outcome of the last CutFloor call.
    /// </summary>
    public class SmartFloorCutter
    {
        /// <summary>
        /// Holds the same value CutFloor returns. It becomes true only after both new floors exist
        /// and the original is deleted. A later void spacing failure sets it back to false.
        /// </summary>
        public bool CutOK;

        public SmartFloorCutter()
        {
        }

        /// <summary>
        /// Returns true when the floor was split. The method creates and deletes elements, which
        /// Revit allows only inside an open transaction, so the caller must have one started.
        /// floorLines must supply the edge lines and corner points of floorToCut. floorForCut is
        /// the stored SmartFloor record of that floor, and its data is copied into both new pieces.
        /// </summary>
        public bool CutFloor(UIApplication uiApp, SmartFloor floorForCut, Element referenceToCut, 
                        FamilySymbol voidSpacingSymbol, FloorInformation floorInformation,
                        FloorLines floorLines, Floor floorToCut)
        {
            // Records for the two resulting floors. They are filled only in the accepted crossing
            // branches and are serialized onto the new floors at the end.
            SmartFloor smartFloorOne = new SmartFloor();
            SmartFloor smartFloorTwo = new SmartFloor();

            // The document, creation factory and application below are shared by profile building,
            // length measurement and element creation.
            Document documentReference = uiApp.ActiveUIDocument.Document;
            UIDocument uid = new UIDocument(documentReference);
            Autodesk.Revit.Creation.Application applicationCreator = documentReference.Application.Create;
            Autodesk.Revit.ApplicationServices.Application application = uid.Application.Application;

            // Despite its name, this ends up holding the number of boundary curves of the floor. A
            // count of 4 or 5 selects the outline handling; any other count matches neither
            // branch.
            int intersectionPoints = 0;
            SpacingInformation spacingInformation = null;
            InsertVoidSpacing insertVoidSpacing = new InsertVoidSpacing(documentReference);
            Level floorToCutLevel = floorToCut.Level();
            FloorType floorToCutFloorType = floorToCut.FloorType;

            // Elevation of the floor's top plane: level project elevation plus the height offset,
            // in Revit internal feet. For example, a level at 10.0 with an offset of 0.5 gives
            // 10.5, so the cut line is built in the floor's plane.
            double floorElevation = (floorToCut.Level().ProjectElevation + ParameterUtilsAc.GetParameter(floorToCut, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).AsDouble());
            Line lineUnBounded = null;
            XYZ floorPointZero = null;
            XYZ floorPointOne = null;
            XYZ floorPointTwo = null;
            Line firstLine = null;

            // Fills lineUnBounded, by reference, with the line of the reference element at
            // floorElevation.
            LayoutDistributionCalculations.GetWallLinesForContour(referenceToCut, applicationCreator, floorElevation, 
                                            ref lineUnBounded, ref floorPointZero, ref floorPointOne, ref floorPointTwo, ref firstLine);        

            // An unbound line is used so that an edge is still hit where it lies beyond the ends
            // of the reference element's own line.
            lineUnBounded = LineUtils.MakeLineUnbound(lineUnBounded);

            List<Curve> floorBoundaryCurves = new List<Curve>();
            // With no boundary there is nothing to cut. The method returns false directly without
            // CancelCut, so no void spacing is placed.
            floorBoundaryCurves = floorToCut.GetFloorBoundaryCurves();
            if (floorBoundaryCurves.IsNullOrEmptyIList())
            {
                CutOK = false;
                return CutOK;
            }
            else
            {
                intersectionPoints = floorBoundaryCurves.Count;
            }

            XYZ firstPoint = null;
            XYZ secondPoint = null;
            XYZ thirdPoint = null;
            XYZ fourthPoint = null;
            XYZ fifthPoint = null;

            // Each edge line present is intersected with the cut line. A null point means the cut
            // line does not cross that edge, and the later pattern tests rely only on which of the
            // five points are null.
            if (floorLines.firstLine != null)
            {
                firstPoint = AlvoNo.Geometry.IntersectionUtils.GetLinesIntersectionPoint(floorLines.firstLine, lineUnBounded);
            }
            if (floorLines.secondLine != null)
            {
                secondPoint = AlvoNo.Geometry.IntersectionUtils.GetLinesIntersectionPoint(floorLines.secondLine, lineUnBounded);
            }
            if (floorLines.thirdLine != null)
            {
                thirdPoint = AlvoNo.Geometry.IntersectionUtils.GetLinesIntersectionPoint(floorLines.thirdLine, lineUnBounded);
            }
            if (floorLines.fourthLine != null)
            {
                fourthPoint = AlvoNo.Geometry.IntersectionUtils.GetLinesIntersectionPoint(floorLines.fourthLine, lineUnBounded);
            }
            if (floorLines.fifthLine != null)
            {
                fifthPoint = AlvoNo.Geometry.IntersectionUtils.GetLinesIntersectionPoint(floorLines.fifthLine, lineUnBounded);
            }

            spacingInformation = null;
            insertVoidSpacing = new InsertVoidSpacing(documentReference);
            
            // On a four-edge outline a cut through the second or fourth edge is refused up front.
            // Only cuts through the first and third edges are handled.
            if (intersectionPoints == 4)
            {
                if (secondPoint != null || fourthPoint != null)
                {
                    CutOK = false;
                    return CancelCut();
                }
            }
            // On a five-edge outline a cut through the second or fifth edge is refused in the same
            // way.
            if (intersectionPoints == 5)
            {
                if (secondPoint != null || fifthPoint != null)
                {
                    CutOK = false;
                    return CancelCut();
                }
            }

            Floor floorOne = null;
            Floor floorTwo = null;
            SpacingInformation floorOneSI = null; 
            SpacingInformation floorTwoSI = null;
            double floorOneWidth = 0;
            double floorTwoWidth = 0;

            // The profiles start empty. With a boundary count other than 4 or 5, no branch below
            // fills them, and the creation step receives the empty arrays.
            CurveArray floorOneCurveArray = new CurveArray();
            CurveArray floorTwoCurveArray = new CurveArray();

            // If the cut line crosses no edge at all, control goes to the else branch: CutOK is
            // set to false and the method returns through CancelCut.
            if (firstPoint != null || secondPoint != null || thirdPoint != null || fourthPoint != null || fifthPoint != null)
            {
                if (intersectionPoints == 4)
                {
                    // All four corner points are needed because they become profile vertices and
                    // inputs for length and width.
                    if (floorLines.firstPoint == null || floorLines.secondPoint == null || floorLines.thirdPoint == null || floorLines.fourthPoint == null)
                    {
                        CutOK = false;
                        return CancelCut();
                    }
                    // The only accepted four-edge pattern is a crossing on the first and third
                    // edges. Both profiles contain firstPoint and thirdPoint, so the two pieces
                    // share the segment between the crossings and together cover the original
                    // outline.
                    if (firstPoint != null && secondPoint == null && thirdPoint != null && fourthPoint == null)
                    {
                        // Floor one runs first corner, first-edge crossing, third-edge crossing,
                        // fourth corner. The middle slot is null, as in every four-vertex profile
                        // built here.
                        floorOneCurveArray = InsertionFunction.CreateProfile(applicationCreator,
                                                                   floorLines.firstPoint, firstPoint, null, thirdPoint, floorLines.fourthPoint);

                        // Floor one keeps the original base support. The reference element, with
                        // offset 0.0, becomes its end support, so the cutting element supports the
                        // edge where the two pieces meet.
                        smartFloorOne.baseSupport = floorForCut.baseSupport;
                        smartFloorOne.endSupport = new EndSupport(referenceToCut.Id.IntOrLong(), 0.0, referenceToCut.Category.Name, referenceToCut.Name);
                        smartFloorOne.layoutBeginingSupport = floorForCut.layoutBeginingSupport;
                        smartFloorOne.layoutEndSupport = floorForCut.layoutEndSupport;
                        smartFloorOne.originalSupports = floorForCut.originalSupports;

                        // Spacing length and position for floor one, measured from its four
                        // vertices. The two crossings are passed in the second and fourth argument
                        // positions.
                        floorOneSI = InsertVoidSpacing.GetLength(floorLines.firstPoint, firstPoint, floorLines.fourthPoint, thirdPoint, applicationCreator, application);
                        floorOneWidth = Parameters.GetFloorWidth(floorLines.firstPoint, firstPoint, floorLines.fourthPoint, floorInformation.layoutDirection, uiApp);

                        // Floor two runs first-edge crossing, second corner, third corner,
                        // third-edge crossing, which is the remainder of the outline.
                        floorTwoCurveArray = InsertionFunction.CreateProfile(applicationCreator, 
                                                                   firstPoint, floorLines.secondPoint, null, floorLines.thirdPoint, thirdPoint);

                        // Mirrors floor one: the reference element becomes floor two's base
                        // support, and the original end support is kept.
                        smartFloorTwo.baseSupport = new BaseSupport(referenceToCut.Id.IntOrLong(), 0.0, referenceToCut.Category.Name, referenceToCut.Name);
                        smartFloorTwo.endSupport = floorForCut.endSupport;
                        smartFloorTwo.layoutBeginingSupport = floorForCut.layoutBeginingSupport;
                        smartFloorTwo.layoutEndSupport = floorForCut.layoutEndSupport;
                        smartFloorTwo.originalSupports = floorForCut.originalSupports;

                        floorTwoSI = InsertVoidSpacing.GetLength(firstPoint, floorLines.secondPoint, thirdPoint, floorLines.thirdPoint,
                                                                    applicationCreator, application);
                        floorTwoWidth = Parameters.GetFloorWidth(firstPoint, floorLines.secondPoint, thirdPoint, floorInformation.layoutDirection, uiApp);

                    }
                    else
                    {
                        CutOK = false;
                        return CancelCut();
                    }
                }
                if (intersectionPoints == 5)
                {
                    // A five-edge cut needs all five corner points for the same reasons as the
                    // four-edge case.
                    if (floorLines.firstPoint == null || floorLines.secondPoint == null || floorLines.thirdPoint == null || floorLines.fourthPoint == null || floorLines.fifthPoint == null)
                    {
                        CutOK = false;
                        return CancelCut();
                    }
                    // First five-edge pattern: the cut crosses the first and fourth edges and no
                    // other.
                    if (firstPoint != null && secondPoint == null && thirdPoint == null && fourthPoint != null && fifthPoint == null)
                    {
                        // Unit direction vectors of the first and fourth edges, taken from end
                        // point 0 to end point 1.
                        XYZ firstPointDirection = (AlvoNo.Geometry.CurveUtils.GetEndPoint(floorLines.firstLine, 1) - AlvoNo.Geometry.CurveUtils.GetEndPoint(floorLines.firstLine, 0)).Normalize();
                        XYZ fourthPointDirection = (AlvoNo.Geometry.CurveUtils.GetEndPoint(floorLines.fourthLine, 1) - AlvoNo.Geometry.CurveUtils.GetEndPoint(floorLines.fourthLine, 0)).Normalize();
                        
                        // The cross product length of two unit vectors is the sine of the angle
                        // between them. Anything above 0.0001 (about 0.006 degrees) counts as
                        // non-parallel and the cut is refused. For example, two edges along X give
                        // 0 and pass, while a 45 degree pair gives about 0.707 and cancels.
                        if (firstPointDirection.CrossProduct(fourthPointDirection).GetLength() > 0.0001)
                        {
                            CutOK = false;
                            return CancelCut();
                        }
                        // Floor one is the four-vertex piece: first corner, crossing, crossing,
                        // fifth corner. Floor two receives the second, third and fourth corners,
                        // so the extra vertex of the outline ends up in floor two.
                        floorOneCurveArray = InsertionFunction.CreateProfile(applicationCreator,
                                                               floorLines.firstPoint, firstPoint, null, fourthPoint, floorLines.fifthPoint);

                        smartFloorOne.baseSupport = floorForCut.baseSupport;
                        smartFloorOne.endSupport = new EndSupport(referenceToCut.Id.IntOrLong(), 0.0, referenceToCut.Category.Name, referenceToCut.Name);
                        smartFloorOne.layoutBeginingSupport = floorForCut.layoutBeginingSupport;
                        smartFloorOne.layoutEndSupport = floorForCut.layoutEndSupport;
                        smartFloorOne.originalSupports = floorForCut.originalSupports;

                        floorOneSI = InsertVoidSpacing.GetLength(floorLines.firstPoint, firstPoint, floorLines.fifthPoint, fourthPoint, applicationCreator, application);
                        floorOneWidth = Parameters.GetFloorWidth(floorLines.firstPoint, firstPoint, floorLines.fifthPoint, floorInformation.layoutDirection, uiApp);

                        floorTwoCurveArray = InsertionFunction.CreateProfile(applicationCreator,
                                                                   firstPoint, floorLines.secondPoint, floorLines.thirdPoint, floorLines.fourthPoint, fourthPoint);

                        smartFloorTwo.baseSupport = new BaseSupport(referenceToCut.Id.IntOrLong(), 0.0, referenceToCut.Category.Name, referenceToCut.Name);
                        smartFloorTwo.endSupport = floorForCut.endSupport;
                        smartFloorTwo.layoutBeginingSupport = floorForCut.layoutBeginingSupport;
                        smartFloorTwo.layoutEndSupport = floorForCut.layoutEndSupport;
                        smartFloorTwo.originalSupports = floorForCut.originalSupports;

                        // GetLength sees only four of floor two's five vertices, so the value is
                        // checked against a measure over all of them below.
                        floorTwoSI = InsertVoidSpacing.GetLength(firstPoint, floorLines.secondPoint, fourthPoint, floorLines.thirdPoint, applicationCreator, application);
                        // Collects all five vertices of floor two for a second length measure
                        // along the first edge line.
                        List<XYZ> floorXYZs = new List<XYZ>();
                        if (firstPoint != null)
                        {
                            floorXYZs.Add(firstPoint);
                        }
                        if (floorLines.secondPoint != null)
                        {
                            floorXYZs.Add(floorLines.secondPoint);
                        }
                        if (floorLines.thirdPoint != null)
                        {
                            floorXYZs.Add(floorLines.thirdPoint);
                        }
                        if (floorLines.fourthPoint != null)
                        {
                            floorXYZs.Add(floorLines.fourthPoint);
                        }
                        if (fourthPoint != null)
                        {
                            floorXYZs.Add(fourthPoint);
                        }
                        
                        double floorLength = InsertVoidSpacing.GetLengthNumber(floorLines.firstLine, floorXYZs, applicationCreator, application);
                        // The larger positive measure wins. For example, GetLength 12.0 with
                        // GetLengthNumber 13.5 stores 13.5; GetLengthNumber 0 or 11.0 leaves 12.0.
                        if (floorLength > 0 && floorLength > floorTwoSI.length)
                        {
                            floorTwoSI.length = floorLength;
                        }
                        
                        floorTwoWidth = Parameters.GetFloorWidth(firstPoint, floorLines.secondPoint, fourthPoint, floorInformation.layoutDirection, uiApp);
                    }
                    else if (firstPoint != null && secondPoint == null && thirdPoint != null && fourthPoint == null && fifthPoint == null)
                    {
                        XYZ firstPointDirection = (AlvoNo.Geometry.CurveUtils.GetEndPoint(floorLines.firstLine, 1) - AlvoNo.Geometry.CurveUtils.GetEndPoint(floorLines.firstLine, 0)).Normalize();
                        XYZ thirdPointDirection = (AlvoNo.Geometry.CurveUtils.GetEndPoint(floorLines.thirdLine, 1) - AlvoNo.Geometry.CurveUtils.GetEndPoint(floorLines.thirdLine, 0)).Normalize();

                        // Same parallel test as above, applied to the first and third edges.
                        if (firstPointDirection.CrossProduct(thirdPointDirection).GetLength() > 0.0001)
                        {
                            CutOK = false;
                            return CancelCut();
                        }
                        floorOneCurveArray = InsertionFunction.CreateProfile(applicationCreator,
                                                               floorLines.firstPoint, firstPoint, thirdPoint, floorLines.fourthPoint, floorLines.fifthPoint);

                        smartFloorOne.baseSupport = floorForCut.baseSupport;
                        smartFloorOne.endSupport = new EndSupport(referenceToCut.Id.IntOrLong(), 0.0, referenceToCut.Category.Name, referenceToCut.Name);
                        smartFloorOne.layoutBeginingSupport = floorForCut.layoutBeginingSupport;
                        smartFloorOne.layoutEndSupport = floorForCut.layoutEndSupport;
                        smartFloorOne.originalSupports = floorForCut.originalSupports;

                        floorOneSI = InsertVoidSpacing.GetLength(floorLines.firstPoint, firstPoint, floorLines.fifthPoint, thirdPoint, applicationCreator, application);
                        // Floor one's five vertices, gathered to check its GetLength result
                        // against a length over the whole outline.
                        List<XYZ> floorXYZs = new List<XYZ>();
                        if (floorLines.firstPoint != null)
                        {
                            floorXYZs.Add(floorLines.firstPoint);
                        }
                        if (firstPoint != null)
                        {
                            floorXYZs.Add(firstPoint);
                        }
                        if (thirdPoint != null)
                        {
                            floorXYZs.Add(thirdPoint);
                        }
                        if (floorLines.fourthPoint != null)
                        {
                            floorXYZs.Add(floorLines.fourthPoint);
                        }
                        if (floorLines.fifthPoint != null)
                        {
                            floorXYZs.Add(floorLines.fifthPoint);
                        }

                        double floorLength = InsertVoidSpacing.GetLengthNumber(floorLines.firstLine, floorXYZs, applicationCreator, application);
                        if (floorLength > 0 && floorLength > floorOneSI.length)
                        {
                            floorOneSI.length = floorLength;
                        }
                        // Width of floor one from its first corner, the first-edge crossing and
                        // the fourth corner.
                        floorOneWidth = Parameters.GetFloorWidth(floorLines.firstPoint, firstPoint, floorLines.fourthPoint, floorInformation.layoutDirection, uiApp);

                        // Floor two is the four-vertex remainder: crossing, second corner, third
                        // corner, third-edge crossing.
                        floorTwoCurveArray = InsertionFunction.CreateProfile(applicationCreator,
                                                                   firstPoint, floorLines.secondPoint, null, floorLines.thirdPoint, thirdPoint);


                        smartFloorTwo.baseSupport = new BaseSupport(referenceToCut.Id.IntOrLong(), 0.0, referenceToCut.Category.Name, referenceToCut.Name);
                        smartFloorTwo.endSupport = floorForCut.endSupport;
                        smartFloorTwo.layoutBeginingSupport = floorForCut.layoutBeginingSupport;
                        smartFloorTwo.layoutEndSupport = floorForCut.layoutEndSupport;
                        smartFloorTwo.originalSupports = floorForCut.originalSupports;

                        floorTwoSI = InsertVoidSpacing.GetLength(firstPoint, floorLines.secondPoint, thirdPoint, floorLines.thirdPoint, applicationCreator, application);
                        floorTwoWidth = Parameters.GetFloorWidth(firstPoint, floorLines.secondPoint, thirdPoint, floorInformation.layoutDirection, uiApp);
                    }
                    else
                    {
                        CutOK = false;
                        return CancelCut();
                    }
                }
                
                try
                {
                    // The span angle is read in its own try. If the read throws, 0 is applied to
                    // the new floors instead.
                    double floorToCutSpanDirectionAngle = 0;
                    try
                    {
                        floorToCutSpanDirectionAngle = floorToCut.SpanDirectionAngle;
                    }
                    catch { }

                    // The original floor is deleted after its two replacements are created. Its
                    // span angle, level and type are read beforehand because the deleted element
                    // can't be queried afterwards. Both new floors reuse that type and level.
                    floorOne = Floor.Create(documentReference, floorOneCurveArray.ToCurveLoopList(), floorToCutFloorType.Id, floorToCutLevel.Id);
                    floorTwo = Floor.Create(documentReference, floorTwoCurveArray.ToCurveLoopList(), floorToCutFloorType.Id, floorToCutLevel.Id);
                    // Deletion comes after both creations, so if either creation throws, the
                    // original floor still exists when CancelCut places spacing on it.
                    uiApp.ActiveUIDocument.Document.DeleteElement(floorToCut);
                    
                    // A failure to set the span angle is ignored. The pieces keep their default
                    // span direction and the cut still counts as successful.
                    try
                    {
                        floorOne.SpanDirectionAngle = floorToCutSpanDirectionAngle;
                        floorTwo.SpanDirectionAngle = floorToCutSpanDirectionAngle;
                    }
                    catch { }               

                    CutOK = true;
                }
                catch 
                {
                    // Removes whichever new floor was created before the failure. Errors here are
                    // swallowed so that CancelCut still runs.
                    try
                    {
                        if (floorOne != null)
                        {
                            documentReference.DeleteElement(floorOne);
                        }
                        if (floorTwo != null)
                        {
                            documentReference.DeleteElement(floorTwo);
                        }
                    }
                    catch { }
                    CutOK = false;
                    return CancelCut();
                }

                if (CutOK)
                {
                    // Void spacing is placed only when a symbol was given and both pieces have
                    // spacing data. If placement throws, CutOK becomes false and the method later
                    // returns false through CancelCut, although both new floors remain in the
                    // document.
                    if (voidSpacingSymbol != null && floorOneSI != null && floorTwoSI != null)
                    {
                        try
                        {
                            insertVoidSpacing.InsertVoidSpaceForModifiedFloor(floorOneSI.spacingPosition, floorInformation.layoutDirection, floorOne, floorOneSI.length, voidSpacingSymbol);
                            insertVoidSpacing.InsertVoidSpaceForModifiedFloor(floorTwoSI.spacingPosition, floorInformation.layoutDirection, floorTwo, floorTwoSI.length, voidSpacingSymbol);
                        }
                        catch
                        {
                            CutOK = false;
                        }
                    }

                    // Each record copies cast floor, level, distance, group name and floor count
                    // from the original, and takes the new floor's id, its computed width and its
                    // spacing length. The fixed true argument is passed for both pieces.
                    smartFloorOne.floorGeneralInformation = new FloorGeneralInformation(floorForCut.floorGeneralInformation.castFloor, floorOne.Id.IntOrLong(), floorForCut.floorGeneralInformation.smartFloorLevel,
                                                                floorOneWidth, floorOneSI.length, floorForCut.floorGeneralInformation.floorDistance, floorForCut.floorGeneralInformation.groupName,
                                                                  true, floorForCut.floorGeneralInformation.numberOfFloors);
                    smartFloorTwo.floorGeneralInformation = new FloorGeneralInformation(floorForCut.floorGeneralInformation.castFloor, floorTwo.Id.IntOrLong(), floorForCut.floorGeneralInformation.smartFloorLevel, 
                                                                  floorTwoWidth, floorTwoSI.length, floorForCut.floorGeneralInformation.floorDistance, floorForCut.floorGeneralInformation.groupName,
                                                                  true, floorForCut.floorGeneralInformation.numberOfFloors);
                    if (floorOne != null && floorTwo != null)
                    {
                        string widthParameterName = string.Empty;
                        string lengthParameterName = string.Empty;

                        // Width and length parameter names come from an XML configuration file.
                        // Any read or cast failure leaves the names empty.
                        WidthLengthParameterConfiguration widthLengthParameterConfigutarion = new WidthLengthParameterConfiguration();
                        try
                        {
                            widthLengthParameterConfigutarion = (WidthLengthParameterConfiguration)AppDomainUtils.ApplicationData.DeserializeXml
                                                                                            (widthLengthParameterConfigutarion.GetType(), GlobalParameters.ParameterConfigurationFile);
                        }
                        catch
                        {
                            widthLengthParameterConfigutarion = null;
                        }
                        if (widthLengthParameterConfigutarion != null)
                        {
                            widthParameterName = widthLengthParameterConfigutarion.widthParameterName;
                            lengthParameterName = widthLengthParameterConfigutarion.lengthParameterName;
                        }

                        // A non-empty configured name overwrites the one held in the original
                        // record's general information. Otherwise the name already stored there is
                        // used.
                        if (!string.IsNullOrEmpty(widthParameterName))
                        {
                            floorForCut.floorGeneralInformation.widthParameterName = widthParameterName;
                        }
                        if (!string.IsNullOrEmpty(lengthParameterName))
                        {
                            floorForCut.floorGeneralInformation.lengthParameterName = lengthParameterName;
                        }

                        if (floorForCut != null)
                        {
                            // Width is written only when both new floors have the named shared
                            // parameter, it is writable and it stores a Double. Otherwise neither
                            // floor is set, which keeps the pair consistent. Errors are swallowed.
                            if (string.IsNullOrEmpty(floorForCut.floorGeneralInformation.widthParameterName) == false)
                            {
                                try
                                {
                                    Autodesk.Revit.DB.Parameter widthParameterOne =
                                                                GeneralSmartFloorFuctions.GetSharedParameterFromElementByName(floorOne, floorForCut.floorGeneralInformation.widthParameterName);
                                    Autodesk.Revit.DB.Parameter widthParameterTwo =
                                                                  GeneralSmartFloorFuctions.GetSharedParameterFromElementByName(floorTwo, floorForCut.floorGeneralInformation.widthParameterName);

                                    if (widthParameterOne != null && widthParameterOne.IsReadOnly == false && widthParameterOne.StorageType == StorageType.Double && widthParameterTwo != null && widthParameterTwo.IsReadOnly == false && widthParameterTwo.StorageType == StorageType.Double)
                                    {
                                        ParameterUtilsAc.SetParameterValue(widthParameterOne, floorOneWidth);
                                        ParameterUtilsAc.SetParameterValue(widthParameterTwo, floorTwoWidth);
                                    }
                                }
                                catch { }
                            }

                            if (string.IsNullOrEmpty(floorForCut.floorGeneralInformation.lengthParameterName) == false)
                            {
                                try
                                {
                                    Autodesk.Revit.DB.Parameter lengthParameterOne =
                                                                GeneralSmartFloorFuctions.GetSharedParameterFromElementByName(floorOne, floorForCut.floorGeneralInformation.lengthParameterName);
                                    Autodesk.Revit.DB.Parameter lengthParameterTwo =
                                                                   GeneralSmartFloorFuctions.GetSharedParameterFromElementByName(floorTwo, floorForCut.floorGeneralInformation.lengthParameterName);

                                    // Same all-or-nothing rule for length. The value written is
                                    // the spacing length, which may have been raised by the
                                    // five-vertex measure.
                                    if (lengthParameterOne != null && lengthParameterOne.IsReadOnly == false && lengthParameterOne.StorageType == StorageType.Double && lengthParameterTwo != null && lengthParameterTwo.IsReadOnly == false && lengthParameterTwo.StorageType == StorageType.Double)
                                    {
                                        ParameterUtilsAc.SetParameterValue(lengthParameterOne, floorOneSI.length);
                                        ParameterUtilsAc.SetParameterValue(lengthParameterTwo, floorTwoSI.length);
                                    }
                                }
                                catch { }
                            }

                        }
                    }
                    // Each piece's SmartFloor record is stored as an XML string in an extensible
                    // storage entity on its floor. The schema name, global GUID and field name
                    // select which entity receives it.
                    string smartFloorOneString = AlvoNo.Revit.Extentions.Utilities.Serializer.SerializeXml(smartFloorOne);
                    SchemaUtils.SetStringSchemaEntity(floorOne,
                         smartFloorOneString, "SmartFoorsSchema", GlobalParameters.SchemaGuid, "SmartFloorInformation");
                    
                    string smartFloorTwoString = AlvoNo.Revit.Extentions.Utilities.Serializer.SerializeXml(smartFloorTwo);
                    SchemaUtils.SetStringSchemaEntity(floorTwo,
                                    smartFloorTwoString, "SmartFoorsSchema", GlobalParameters.SchemaGuid, "SmartFloorInformation");
                }
            }
            else
            {
                CutOK = false;
            }

            // A cut that succeeded returns true. Every other outcome, including a void spacing
            // failure after the split, goes through CancelCut.
            if (CutOK)
            {
                return CutOK;
            }
            return CancelCut();

            // Shared exit for every refused or failed cut. When a void symbol is given and the
            // outline has 4 or 5 edges, it places void spacing on the original floor using its
            // full outline. It always leaves CutOK false and returns false.
            bool CancelCut()
            {
                if (voidSpacingSymbol != null)
                {
                    // Floor has not been cut
                    if (intersectionPoints == 4)
                    {
                        if (insertVoidSpacing != null)
                        {
                            if (floorLines.firstPoint != null && floorLines.secondPoint != null
                            && floorLines.thirdPoint != null && floorLines.fourthPoint != null)
                            {
                                // Four-edge case: length and position from the four corners,
                                // passed in the order first, second, fourth, third, which matches
                                // the order used for the cut pieces.
                                spacingInformation = InsertVoidSpacing.GetLength(floorLines.firstPoint, floorLines.secondPoint,
                                                                    floorLines.fourthPoint, floorLines.thirdPoint, applicationCreator, application);
                                if (spacingInformation != null)
                                {
                                    insertVoidSpacing.InsertVoidSpaceForModifiedFloor(spacingInformation.spacingPosition, floorInformation.layoutDirection, floorToCut, spacingInformation.length, voidSpacingSymbol);
                                }
                            }
                        }
                    }
                    else if (intersectionPoints == 5)
                    {
                        if (insertVoidSpacing != null)
                        {
                            if (floorLines.firstPoint != null && floorLines.secondPoint != null
                            && floorLines.thirdPoint != null && floorLines.fifthPoint != null)
                            {
                                // Five-edge case: the length from four corners is checked against
                                // a measure over all five corners along the first edge, and the
                                // larger positive value is used, as in the cut branches.
                                spacingInformation = InsertVoidSpacing.GetLength(floorLines.firstPoint, floorLines.secondPoint,
                                                                             floorLines.fifthPoint, floorLines.thirdPoint, applicationCreator, application);

                                List<XYZ> floorXYZs = new List<XYZ>();
                                if (floorLines.firstPoint != null)
                                {
                                    floorXYZs.Add(floorLines.firstPoint);
                                }
                                if (floorLines.secondPoint != null)
                                {
                                    floorXYZs.Add(floorLines.secondPoint);
                                }
                                if (floorLines.thirdPoint != null)
                                {
                                    floorXYZs.Add(floorLines.thirdPoint);
                                }
                                if (floorLines.fourthPoint != null)
                                {
                                    floorXYZs.Add(floorLines.fourthPoint);
                                }
                                if (floorLines.fifthPoint != null)
                                {
                                    floorXYZs.Add(floorLines.fifthPoint);
                                }
                                
                                double floorLength = InsertVoidSpacing.GetLengthNumber(floorLines.firstLine, floorXYZs, applicationCreator, application);
                                if (floorLength > 0 && floorLength > spacingInformation.length)
                                {
                                    spacingInformation.length = floorLength;
                                }

                                if (spacingInformation != null)
                                {
                                    insertVoidSpacing.InsertVoidSpaceForModifiedFloor(spacingInformation.spacingPosition, floorInformation.layoutDirection, floorToCut, spacingInformation.length, voidSpacingSymbol);
                                }
                            }
                        }
                    }
                }
                // Reached whether or not spacing was placed, so callers see false for every
                // cancelled cut.
                CutOK = false;
                return false;
            }
        }        
    }
}
