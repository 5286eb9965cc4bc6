/*
 * Cuts openings into smart floors where they meet structural columns or walls. Inside one
 * transaction, it turns each stored smart floor into a document element and collects the column
 * and wall elements whose geometry intersects that floor's solids. It then intersects each
 * collected element's solids with the floor solids and takes an upward-facing planar face of the
 * shared volume. That face's boundary becomes a new opening in the floor. The transaction is
 * committed on success; an exception reaching the outer handler rolls it back, hides the progress
 * bar and returns Cancelled.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlvoNo.ElementUtils;
using AlvoNo.Geometry;
using AlvoNo.Revit.SmartFloors.Functions;
using AlvoNo.Utilities.AppDomainUtils;
using AlvoNo.Utilities.Extensions;
using System.Collections.Generic;
using System.Linq;
using System;
using AlvoNo.ProgressBar;

namespace AlvoNo.Revit.SmartFloors.ExternalCommands
{
    public class ExternalCommandInsertOpenings
    {
        /// <summary>
        /// Returns Succeeded whenever no exception reaches the outer catch, even if no opening was
        /// created. Failures while resolving a single floor, or while handling a single colliding
        /// element, are swallowed so the remaining ones are still processed.
        /// </summary>
        public static Result InsertOpenings(UIApplication uiApp, ref string message, ElementSet elements)
        {
            var t = new Transaction(uiApp.ActiveUIDocument.Document);
            // A newly constructed transaction is uninitialized, so this starts it, named after the
            // component display name; every opening below is created inside it.
            if (t.GetStatus() == TransactionStatus.Uninitialized)
            {
                t.Start(ConfigAppDomain.GetComponentDisplayName());
            }
            try
            {
                // Floors whose stored id cannot be resolved, or whose lookup throws, are left out
                // of the list instead of aborting the command.
                var smartFloors = GeneralSmartFloorFuctions.GetExistingSmartFloors(uiApp.ActiveUIDocument.Document);
                var smartFloorElements = new List<Element>();
                if (smartFloors != null && smartFloors.Count > 0)
                {
                    foreach (var smartFloor in smartFloors)
                    {
                        if (smartFloors != null && smartFloor.floorGeneralInformation != null)
                        {
                            try
                            {
                                var element = CollectorUtils.GetElement(uiApp.ActiveUIDocument.Document, smartFloor.floorGeneralInformation.smartFloorId);
                                if (element != null)
                                {
                                    smartFloorElements.Add(element);
                                }
                            }
                            catch { }
                        }
                    }
                }
                //Get collision with categories...
                var toCategory = new HashSet<long>();
                // Category ids are kept as long values so they compare directly with IntOrLong()
                // of each collided element's category id; only columns and walls produce openings.
                toCategory.Add((long)BuiltInCategory.OST_StructuralColumns);
                toCategory.Add((long)BuiltInCategory.OST_Walls);
                if (smartFloorElements != null && smartFloorElements.Count > 0)
                {
                    foreach (var smartFloorElement in smartFloorElements)
                    {

                        if (smartFloorElement != null)
                        {
                            //Get solids from element
                            var solids = smartFloorElement.GetSolids(false);
                            if (solids != null && solids.Count > 0)
                            {
                                // Keyed by element id and rebuilt for each floor, so an element
                                // hitting several solids of the same floor is processed once for
                                // that floor.
                                var catElements = new Dictionary<long, Element>();

                                foreach (var solid in solids)
                                {
                                    // Solids with no edges or faces have no volume to test
                                    // against, so they are skipped before building the
                                    // intersection filter.
                                    if (solid.Edges.Size > 0 && solid.Faces.Size > 0)
                                    {
                                        //Get elements intersects solids
                                        var collidedElements = new FilteredElementCollector(uiApp.ActiveUIDocument.Document).WherePasses(new ElementIntersectsSolidFilter(solid)).ToList();
                                        if (collidedElements != null && collidedElements.Count > 0)
                                        {
                                            foreach (var collidedElement in collidedElements)
                                            {
                                                if (collidedElement != null)
                                                {
                                                    if (collidedElement.Id != null && collidedElement.Category != null && collidedElement.Category.Id != null)
                                                    {
                                                        //Not same element and contains on elements to verify category
                                                        if (collidedElement.Id.IntOrLong() != smartFloorElement.Id.IntOrLong() && !catElements.ContainsKey(collidedElement.Id.IntOrLong()) && toCategory.Contains(collidedElement.Category.Id.IntOrLong()))
                                                        {
                                                            // Added only when it is not the floor itself, not
                                                            // already collected, and in one of the two target
                                                            // categories; all other colliding elements, such as
                                                            // other floors or beams, are ignored.
                                                            catElements.Add(collidedElement.Id.IntOrLong(), collidedElement);
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }

                                //Place Openings on collision
                                if (catElements != null && catElements.Count > 0)
                                {
                                    foreach (var catElement in catElements)
                                    {
                                        // This catch covers the whole handling of one colliding
                                        // element, so a failed boolean operation or opening
                                        // creation skips only that element.
                                        try
                                        {
                                            // Every solid of the colliding element is paired with
                                            // every floor solid. An element with two solids
                                            // crossing one floor solid can therefore yield two
                                            // intersections and two openings.
                                            foreach (var intersectionSolid in catElement.Value.GetSolids(false))
                                            {
                                                foreach (var solid in solids)
                                                {


                                                    // Intersect returns only the volume shared by the
                                                    // floor solid and the column or wall solid. A null
                                                    // result means no usable overlap, and the pair is
                                                    // skipped.
                                                    var solidUnionResult = BooleanOperationsUtils.ExecuteBooleanOperation(solid, intersectionSolid, BooleanOperationsType.Intersect);
                                                    if (solidUnionResult != null)
                                                    {
                                                        var faces = new List<Face>();


                                                        PlanarFace faceOrintation = null;
                                                        foreach (var face in solidUnionResult.Faces)
                                                        {
                                                            faces.Add((Face)face);
                                                        }

                                                        //Get the veerticial face from preview intersection
                                                        var facesOrientation = from face in faces
                                                                               let cll = FaceUtils.GetCurveLoopListWithReverse(uiApp.ActiveUIDocument.Document, face)
                                                                               let count = cll.Count
                                                                               from cl in cll
                                                                               let plane = cl.GetPlane()
                                                                               let origin = plane == null ? null : plane.Origin
                                                                               let normal = plane == null ? new XYZ() : plane.Normal
                                                                               let angle = (normal.DistanceTo(new XYZ()) < 0.001) ? Math.PI / 2 : XYZ.BasisZ.AngleTo(normal)
                                                                               where Math.Abs(angle) < Math.PI / 4 || Math.Abs(Math.PI - angle) < Math.PI / 4
                                                                               select new { angle, origin, normal, plane, cl, cll, count, face };

                                                        // Faces com orientação para baixo -> tipo: faceOrintation.FaceNormal.Z < 0
                                                        // Faces com orientação para cima -> tipo: faceOrintation.FaceNormal.Z > 0
                                                        foreach (var faceOrder in facesOrientation)
                                                        {
                                                            // The query above runs lazily here, so an exception
                                                            // from GetCurveLoopListWithReverse escapes this
                                                            // inner try and is caught per element. It keeps
                                                            // curve loops whose plane normal lies within 45
                                                            // degrees of +Z or -Z. For example, normal (0,0,1)
                                                            // gives angle 0 and is kept, while (1,0,0) gives π/2
                                                            // and is dropped. A loop with no plane gets a zero
                                                            // normal, which is also treated as π/2 and dropped.
                                                            try
                                                            {
                                                                var planarFace = faceOrder.face as PlanarFace;
                                                                // The first planar face pointing upward, normally
                                                                // the top of the shared volume, is chosen. A face
                                                                // can appear once per curve loop, but the break
                                                                // stops at the first match.
                                                                if (planarFace != null && planarFace.FaceNormal.Z > 0)
                                                                {
                                                                    faceOrintation = planarFace;
                                                                    break;
                                                                }
                                                            }
                                                            catch { };
                                                        }

                                                        //Face with orientation upwards => PlanarFace.FaceNormal.Z > 0
                                                        if (faceOrintation != null)
                                                        {
                                                            // The opening profile is built from the line curves
                                                            // FaceUtils extracts from the chosen top face, in
                                                            // the order returned.
                                                            var curveArray = uiApp.Application.Create.NewCurveArray();
                                                            var curves = FaceUtils.GetLinesCurvesFromFace(uiApp.Application, faceOrintation);
                                                            foreach (var curve in curves)
                                                            {
                                                                curveArray.Append(curve);
                                                            }

                                                            // The opening is cut in the smart floor, not in the
                                                            // column or wall. The true argument makes the cut
                                                            // perpendicular to the floor face rather than
                                                            // vertical.
                                                            uiApp.ActiveUIDocument.Document.Create.NewOpening(smartFloorElement, curveArray, true);
                                                        }

                                                    }

                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }

                    }
                }

                // Commits only while the transaction is still started, so one that already ended
                // is not committed again.
                if (t.GetStatus() == TransactionStatus.Started)
                {
                    t.Commit();
                }

                return Result.Succeeded;
            }
            catch (Exception)
            {
                if (t != null)
                {
                    // Rolls back only from states where a rollback is possible, undoing every
                    // opening created before the failure.
                    if (t.GetStatus() == TransactionStatus.Error || t.GetStatus() == TransactionStatus.Pending || t.GetStatus() == TransactionStatus.Started)
                    {
                        t.RollBack();
                    }
                }

                // Hides the shared progress bar in case it is visible, so a failure does not leave
                // it on screen.
                if (Progress.IsShown) { Progress.Hide(); }
                // Failures are reported as Cancelled, and the message argument is left unchanged.
                return Result.Cancelled;
            }
        }
    }
}
