/*
 * Cuts a smart floor within the current Revit transaction, first removing the void spacing
 * instance hosted by that floor. The constructor does all the work. It deletes the floor's void in
 * one subtransaction, then checks the floor's boundary and layout, and commits that deletion only
 * after the boundary lines are recognised. The cut itself runs in a second subtransaction through
 * SmartFloorCutter, and the outcome is reported through the public flags. If the cut throws after
 * the deletion was committed, a replacement void is inserted between the recognised corner points.
 */
namespace AlvoNo.Revit.SmartFloors.Forms
{
    using System.Collections.Generic;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using AlvoNo.Revit.SmartFloors.Common;
    using AlvoNo.Revit.SmartFloors.Functions;
    using AlvoNo.ElementUtils;
    using AlvoNo.Utilities;
    using Application = Autodesk.Revit.ApplicationServices.Application;
using Ac.Mui;
using AlvoNo.Revit.Extentions.Utilities;
using static Ac.Products.Application.CurrentPackage;
using System.Windows.Forms;



    public class CutFloorClass
    { 
        /// <summary>
        /// True only when the cutter reports success; every early exit and every caught exception
        /// sets it to false or leaves it false.
        /// </summary>
        public bool CutOK;
        /// <summary>
        /// Set to true when the recognised lines don't match the curve count, after a message is
        /// shown. When no layout can be computed, it takes the value of
        /// LayoutDirectionCalculator.MissingSupports.
        /// </summary>
        public bool CancelCut;
        public bool MissingSupports;
        /// <summary>
        /// The ref list is the caller's own list of void instances. When a void hosted by this
        /// floor is found, it is removed from that list, so the caller sees one entry fewer
        /// afterwards. referenceForCut is passed to the cutter unchanged.
        /// </summary>
        public CutFloorClass(UIApplication uiApp, SmartFloor smartFloor, Element referenceForCut, Floor floor, ref List<FamilyInstance> voidSpacingElementInstances) 
        {
            // A new UIDocument wraps the active document for view refreshes. The creation
            // Application and RevitApplication are used only by the length calculations in the
            // recovery path.
            Document document = uiApp.ActiveUIDocument.Document;
            UIDocument uiDocument = new UIDocument(document);
            Autodesk.Revit.Creation.Application application = document.Application.Create;
            Application RevitApplication = uiDocument.Application.Application;
            FamilySymbol voidSymbol = null;
            // Created on every path so that each exit can ask for its status. It is started only
            // when there is a floor and a non-empty void list, so GetStatus shows later code
            // whether a deletion is still pending.
            SubTransaction deleteVoid = new SubTransaction(document);
            if (voidSpacingElementInstances != null && voidSpacingElementInstances.Count > 0 && floor != null &&
                deleteVoid.Start() == TransactionStatus.Started)
            {
                try
                {
                    // The symbol is read before the instance is taken out of the list. Both
                    // lookups pick the first instance whose host id equals the floor id, so they
                    // describe the same void. The symbol is kept even when nothing is deleted, and
                    // is passed to the cutter.
                    voidSymbol = VoidSpacingExtractor.FindAppropriateVoidSymbolForFloor(voidSpacingElementInstances, floor);
                    FamilyInstance voidInstance = VoidSpacingExtractor.FindAppropriateVoidInstanceForFloor(ref voidSpacingElementInstances, floor);
                    if (voidInstance != null)
                    {
                        DocumentUtils.DeleteElement(uiApp.ActiveUIDocument.Document, voidInstance);
                        // Regenerate runs before the floor's boundary is read below, so that read
                        // sees the model after the deletion.
                        document.Regenerate();
                        uiDocument.RefreshActiveView();
                    }
                    else
                    {
                        // There is nothing to delete, so the empty subtransaction is closed. Its
                        // status is then no longer Started, and the commit further down is
                        // skipped.
                        deleteVoid.RollBack();
                    }
                    
                }
                catch
                {
                    // Any failure while finding or deleting the void ends the constructor without
                    // attempting a cut.
                    CutOK = false;
                    if (deleteVoid.GetStatus() == TransactionStatus.Started)
                    {
                        deleteVoid.RollBack();
                    }
                    return;
                }
            }
            if (floor == null)
            {
                if (deleteVoid.GetStatus() == TransactionStatus.Started)
                {
                    deleteVoid.RollBack();
                }
                CutOK = false;
                return;
            }
            // Each failed check below rolls back a pending void deletion, so a floor that can't be
            // cut keeps its void.
            List<Curve> boundarySegmentGeometry = FloorUtils.GetFloorBoundaryCurves(floor);
            if (boundarySegmentGeometry.IsNullOrEmptyIList())
            {
                if (deleteVoid.GetStatus() == TransactionStatus.Started)
                {
                    deleteVoid.RollBack();
                }
                CutOK = false;
                return;
            }
            int totalNumberLines = boundarySegmentGeometry.Count;
            // Boundaries with fewer than four curves are rejected. Together with the five-slot
            // count below, this means only floors with four or five boundary curves pass the
            // checks.
            if (totalNumberLines < 4)
            {
                if (deleteVoid.GetStatus() == TransactionStatus.Started)
                {
                    deleteVoid.RollBack();
                }
                CutOK = false;
                return;
            }
            FloorInformation floorInformation = LayoutDirectionCalculator.CalculateLayoutDirection(smartFloor, floor, uiApp, true);
            if (floorInformation == null)
            {
                // This failure shows no message here; CancelCut simply takes the calculator's
                // static flag.
                CancelCut = LayoutDirectionCalculator.MissingSupports;
                CutOK = false;
                if (deleteVoid.GetStatus() == TransactionStatus.Started)
                {
                    deleteVoid.RollBack();
                }
                return;
            }
          
            FloorLinesRecognizer floorLinesRecognizer = new FloorLinesRecognizer();
            // The recognizer assigns the boundary curves to up to five numbered lines and corner
            // points, using the layout data. The recovery path reuses those points.
            FloorLines floorLines = floorLinesRecognizer.FindAppropriateLines(uiApp, smartFloor, floorInformation.levelElevation,
                boundarySegmentGeometry, floorInformation.bas, floorInformation.end, floorInformation.direction, floorInformation.field, floorInformation.baseFieldAngle, floorInformation.endFieldAngle);
            // Counts how many of the five line slots were filled, and the count must equal the
            // number of boundary curves. A rectangle with 4 curves passes only if exactly four
            // slots are filled. A boundary with 6 or more curves can never match, because at most
            // 5 slots exist.
            int numberLinesAfterSeparation = 0;
            if (floorLines.firstLine != null)
            {
                numberLinesAfterSeparation++;
            }
            if (floorLines.secondLine != null)
            {
                numberLinesAfterSeparation++;
            }
            if (floorLines.thirdLine != null)
            {
                numberLinesAfterSeparation++;
            }
            if (floorLines.fourthLine != null)
            {
                numberLinesAfterSeparation++;
            }
            if (floorLines.fifthLine != null)
            {
                numberLinesAfterSeparation++;
            }
            if (numberLinesAfterSeparation != totalNumberLines)
            {
                CutOK = false;
                if (deleteVoid.GetStatus() == TransactionStatus.Started)
                {
                    deleteVoid.RollBack();
                }
                // Unlike the earlier silent failures, a mismatch hides the progress display, tells
                // the user to check the model and sets CancelCut.
                ProgressUtilities.Hide();
                MessageBox.Show(Localization.GetString("messageCheckModel"), Package.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                CancelCut = true;
                return;
            }
            if (deleteVoid.GetStatus() == TransactionStatus.Started)
            {
                // The void deletion becomes permanent only here, after every check has passed.
                // From this point the original void is gone even if the cut fails, which is why
                // the catch block below can insert a new one.
                deleteVoid.Commit();
            }
            // The cut runs in its own subtransaction, so a failure can be rolled back without
            // undoing the deletion that was just committed.
            SubTransaction subTransaction = new SubTransaction(document);
            if (subTransaction.Start() == TransactionStatus.Started)
            {
                try
                {
                    SmartFloorCutter smartFloorCutter = new SmartFloorCutter();
                    smartFloorCutter.CutFloor(uiApp, smartFloor, referenceForCut, voidSymbol, floorInformation, floorLines, floor);
                    // CutOK copies the cutter's own flag. The subtransaction is committed even
                    // when that flag is false, as long as no exception was thrown.
                    CutOK = smartFloorCutter.CutOK;
                    subTransaction.Commit();
                    document.Regenerate();
                    uiDocument.RefreshActiveView();
                }
                catch
                {
                    CutOK = false;
                    if (subTransaction.GetStatus() == TransactionStatus.Started)
                    {
                        subTransaction.RollBack();
                    }
                    if (deleteVoid.GetStatus() == TransactionStatus.Started)
                    {
                        deleteVoid.RollBack();
                    }
                    // This recovery path only runs when the deletion subtransaction is in the
                    // Committed state. In that case a void is placed again between the recognised
                    // corner points, provided a type was found.
                    if (deleteVoid.GetStatus() == TransactionStatus.Committed)
                    {
                        SpacingInformation spacingInformation = null;
                        
                        InsertVoidSpacing insertVoidSpacing = new InsertVoidSpacing(document);
                        if (voidSymbol != null)
                        {
                            // For a four-curve boundary the corners go to GetLength in the order
                            // first, second, fourth, third. The result supplies the void's
                            // position and length.
                            if (totalNumberLines == 4)
                            {
                                if (floorLines.firstPoint != null && floorLines.secondPoint != null && floorLines.thirdPoint != null && floorLines.fourthPoint != null)
                                {
                                    spacingInformation = InsertVoidSpacing.GetLength(floorLines.firstPoint, floorLines.secondPoint, floorLines.fourthPoint, floorLines.thirdPoint, application, RevitApplication);
                                    if (spacingInformation != null)
                                    {
                                        // The void is placed along the layout direction computed
                                        // earlier, on the same floor whose cut failed.
                                        insertVoidSpacing.InsertVoidSpaceForModifiedFloor(spacingInformation.spacingPosition, floorInformation.layoutDirection, floor, spacingInformation.length, voidSymbol);
                                    }
                                }
                            }
                            else if (totalNumberLines == 5)
                            {
                                // For a five-curve boundary the fifth point takes the place of the
                                // fourth in GetLength. Then firstLine is also measured against all
                                // recognised points.
                                if (floorLines.firstPoint != null && floorLines.secondPoint != null && floorLines.thirdPoint != null && floorLines.fifthPoint != null)
                                {
                                    spacingInformation = InsertVoidSpacing.GetLength(floorLines.firstPoint, floorLines.secondPoint, floorLines.fifthPoint, floorLines.thirdPoint, application, RevitApplication);
                                    // Collects every non-null corner, including the fourth, which
                                    // the GetLength call above does not use.
                                    List<XYZ> points = new List<XYZ>();
                                    if (floorLines.firstPoint != null)
                                    {
                                        points.Add(floorLines.firstPoint);
                                    }
                                    if (floorLines.secondPoint != null)
                                    {
                                        points.Add(floorLines.secondPoint);
                                    }
                                    if (floorLines.thirdPoint != null)
                                    {
                                        points.Add(floorLines.thirdPoint);
                                    }
                                    if (floorLines.fourthPoint != null)
                                    {
                                        points.Add(floorLines.fourthPoint);
                                    }
                                    if (floorLines.fifthPoint != null)
                                    {
                                        points.Add(floorLines.fifthPoint);
                                    }
                                    double length = InsertVoidSpacing.GetLengthNumber(floorLines.firstLine, points, application, RevitApplication);
                                    // Only a positive measured length that is larger than the
                                    // GetLength result replaces it. For example, 2.0 from
                                    // GetLength and 3.5 from GetLengthNumber gives 3.5, while 1.5
                                    // or 0 leaves 2.0.
                                    if (spacingInformation != null && length > 0 && length > spacingInformation.length)
                                    {
                                        spacingInformation.length = length;
                                    }
                                    if (spacingInformation != null)
                                    {
                                        insertVoidSpacing.InsertVoidSpaceForModifiedFloor(spacingInformation.spacingPosition, floorInformation.layoutDirection, floor, spacingInformation.length, 
                                                                                            voidSymbol);
                                    }


                                }
                            }
                        }
                    }

                }
            }
        }
    }
}
