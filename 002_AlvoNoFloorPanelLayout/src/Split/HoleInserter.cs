/*
 * Places a hole family instance on a newly created floor at a corner of one side panel and sizes
 * it to the panel's face height. HoleInserterArgs bundles the floor, host model, side, main panel,
 * side panel and hole symbol that Provide reads. Provide reports problems through
 * InsertedHoleResult.ErrorMsg instead of throwing. With no hole symbol it returns an empty result
 * whose message is empty. On success the result carries the hole and the translation from the
 * placement corner to the hole insertion point.
 */
using System;
using Ac.Mui;
using AlvoNo.Common.ValueProviders.Interfaces;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.ElementUtils.CreateElementUtils;
using AlvoNo.FloorPanelLayout.Split.Models;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using AlvoNo.SplitExtentions.Models;
using AlvoNo.Geometry;
using AlvoNo.Geometry.Extensions;
using AlvoNo.Utilities.Extensions;

namespace AlvoNo.FloorPanelLayout.Split
{
    /// <summary>
    /// Read-only bundle of Provide's inputs; every value is fixed once the constructor runs.
    /// </summary>
    public class HoleInserterArgs
    {
        public Floor CreatedFloor { get; private set; }
        public HostSplitM HostM { get; private set; }
        public HostSide HostSide { get; private set; }
        public MainPanel MainSidePanel { get; private set; }
        public SidePanel Panel { get; private set; }
        public FamilySymbol HoleSymbol { get; private set; }

        public HoleInserterArgs(Floor createdFloor, HostSplitM hostM, HostSide hostSide, MainPanel mainSidePanel, 
            SidePanel panel, FamilySymbol holeSymbol)
        {
            CreatedFloor = createdFloor;
            HostM = hostM;
            HostSide = hostSide;
            MainSidePanel = mainSidePanel;
            Panel = panel;
            HoleSymbol = holeSymbol;
        }
    }

    public class HoleInserter : IHoleInserter, IValueProvider<HoleInserterArgs, InsertedHoleResult>
    {
        /// <summary>
        /// Used only to regenerate the document after the hole instance is created.
        /// </summary>
        private DocumentContainer _docH;

        public HoleInserter(DocumentContainer docH)
        {
            _docH = docH;
        }

        public InsertedHoleResult Provide(HoleInserterArgs args)
        {
            var insertedHoleResult = new InsertedHoleResult();
            string errorMsg = string.Empty;

            if (args.HoleSymbol != null)
            {
                // The hole direction is perpendicular to both the side's actual bottom-to-top
                // vector and the side's normal.
                var holeDir = VectorUtils.GetCrossProduct(args.HostSide.GetActualBTV(args.MainSidePanel), args.HostSide.HostSideVectors.NV.GetXYZ());

                // When the cross product matches the side's actual left-right vector under
                // IsVectorsEqual, that exact vector replaces it.
                if (VectorUtils.IsVectorsEqual(holeDir, args.HostSide.GetActualLRV(args.MainSidePanel)))
                {
                    holeDir = args.HostSide.GetActualLRV(args.MainSidePanel);
                }
                // For a bottom-layer host the direction is reversed, so the corner lookup and the
                // hole face the opposite way.
                if (args.HostM.HostModel.Layer == LayerType.Bottom)
                {
                    holeDir = holeDir.Negate();
                }

                // The panel corner is found from the bottom-to-top vector and the hole direction;
                // a null result ends the method with the corner-not-found message.
                var cornerPoint = args.Panel.GetVertex( 
                    args.CreatedFloor.Document, 
                    args.HostSide.GetActualBTV(args.MainSidePanel),
                    holeDir);

                if (cornerPoint != null)
                {
                    var holeUpPoint = args.Panel.GetHoleInsertionPoint(
                        args.CreatedFloor.Document,
                        args.HostSide.GetActualBTV(args.MainSidePanel),
                        holeDir);

                    if (holeUpPoint != null)
                    {
                        // The corner is moved one short-curve tolerance along the bottom-to-top
                        // vector and one along the hole direction, so the placement point lies
                        // slightly inside the corner instead of exactly on it.
                        var shrtCrvTolerance = args.CreatedFloor.Document.Application.ShortCurveTolerance;
                        cornerPoint = cornerPoint + args.HostSide.GetActualBTV(args.MainSidePanel) * shrtCrvTolerance;
                        cornerPoint = cornerPoint + holeDir * shrtCrvTolerance;

                       
                        // Flattened to Z = 0 and normalized, giving a horizontal facing direction
                        // for the instance.
                        holeDir = holeDir.GetPointWithZ(0).Normalize();
                        var hole = CreateFamilyInstanceUtils.NewFamilyInstance(args.CreatedFloor.Document, cornerPoint, args.HoleSymbol, holeDir,
                                                                               args.CreatedFloor, StructuralType.NonStructural);

                        if (hole != null)                      
                        {
                            // Regeneration and the refresh move come before the parameters are
                            // read or set.
                            _docH.RegenerateDocument();
                            hole.MoveElementToRefresh();

                            // Several candidate parameter names are passed in one string; if none
                            // resolves, the hole stays in the model but the result reports the
                            // missing length parameter.
                            var holeLengthParam = hole.GetMultiLanguageParameter("Lenght;Length;lengte");
                            if (holeLengthParam != null)
                            {
                                var faceHeight = args.Panel.GetFaceHeight(args.CreatedFloor.Document, args.HostSide.Layer,
                                                                          args.HostSide.GetActualBTV(args.MainSidePanel));
                                // A non-positive face height leaves the family's length parameter
                                // at its current value.
                                if (faceHeight > 0)
                                {
                                    holeLengthParam.Set(faceHeight);
                                }
                                // Measured from the shifted corner point, not from the raw vertex.
                                var translationVector = cornerPoint.GetTranslationVector(holeUpPoint);

                                insertedHoleResult = new InsertedHoleResult { Hole = hole, Translation = translationVector };
                            }
                            else
                            {
                                errorMsg = Localization.GetString("messageHoleTypeWithoutLengthParam",
                                                            args.HoleSymbol.Name);
                            }
                        }
                    }
                    else
                    {
                        errorMsg = string.Format(Localization.GetString("messageSlabCornerPointNotFound"),
                        args.CreatedFloor.Id.IntOrLong());
                    }
                }
                else
                {
                    errorMsg = string.Format(Localization.GetString("messageSlabCornerPointNotFound"),
                        args.CreatedFloor.Id.IntOrLong());
                }
            }

            // Always assigned, so a successful result carries an empty message.
            insertedHoleResult.ErrorMsg = errorMsg;
            return insertedHoleResult;
        }
    }
}
