/*
 * Geometry helpers for floor profiles. GetProfileDimensionSize measures a profile's extent along a
 * direction. It gathers the points of the curves, sorts them with a comparer built from that
 * direction, projects the first and last points onto an axis through the origin, and returns the
 * distance between the two projections. GetContiguosCurvesFromIntersectingLines orders curves into
 * a chain. When the direct ordering fails, it runs a recursive backtracking search,
 * GetTrimedCurves, that splits crossing curves at their intersection and tries pairs of pieces
 * until the chain closes on its first piece. GetSplitedCurveCombinations supplies the candidate
 * pairs of pieces for each step.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlvoNo.Geometry;
using AlvoNo.Geometry.Extensions;
using AlvoNo.Utilities;
using AlvoNo.Revit.Extentions.Common;
using AlvoNo.ProgressBar;
#endregion

namespace AlvoNo.FloorPanelLayout.Helpers
{
    public class ProfileUtils
    {
        /// <summary>
        /// Obtiene la longitud de un perfil a lo largo de determinado vector
        /// </summary>
        /// <param name="dimensonVector"></param>
        /// <param name="profile"></param>
        /// <returns></returns>
        public static double GetProfileDimensionSize(XYZ dimensonVector, IList<Curve> profile)
        {
            // Null arguments throw, while an empty profile falls through and measures 0.
            if (dimensonVector == null)
            {
                throw new ArgumentNullException("dimensonVector");
            }
            if (profile == null)
            {
                throw new ArgumentNullException("profile");
            }
            var comparerProfilePoints = new AlvoNo.Geometry.Comparers.XYZ_ByDirectionComparer(dimensonVector);
            var profileCurves = new List<Curve>();
            // The curves are copied into a new List before the point helper is called.
            foreach (Curve profileCurve in profile)
            {
                profileCurves.Add(profileCurve);
            }
            List<XYZ> profilePoints;
            profilePoints = AlvoNo.Geometry.CurveUtils.GetPointsOfCurves(profileCurves);
            return GetProfileDimensionSize(profilePoints, dimensonVector);
        }

        /// <summary>
        /// Obtiene la dimension a lo largo del vector proporcionado de una serie de puntos
        /// </summary>
        /// <param name="profilePoints"></param>
        /// <param name="dimensonVector"></param>
        /// <returns></returns>
        private static double GetProfileDimensionSize(List<XYZ> profilePoints, XYZ dimensonVector)
        {
            double profileDimension = 0;
            var comparerProfilePoints = new AlvoNo.Geometry.Comparers.XYZ_ByDirectionComparer(dimensonVector);
            // After sorting, only the first and last points are measured.
            profilePoints.Sort(comparerProfilePoints);
            if (profilePoints != null && profilePoints.Count > 0)
            {
                XYZ firstPoint = profilePoints.First();
                XYZ lastPoint = profilePoints.Last();
                // The axis passes through the origin along the vector, so only each point's
                // position along the vector matters. For example, with vector (1,0,0), the points
                // (2,5,0) and (10,1,0) project to (2,0,0) and (10,0,0), which gives 8.
                Line lineZero = LineUtils.NewLineUnbound(XYZ.Zero, dimensonVector);
                XYZ perpendicularToAxisFirst = ProjectionUtils.GetPointProjectedPerpendicular(lineZero, firstPoint);
                XYZ perpendicularToAxisLast = ProjectionUtils.GetPointProjectedPerpendicular(lineZero, lastPoint);
                if (perpendicularToAxisFirst != null && perpendicularToAxisLast != null)
                {
                    // If either projection is null, the result stays 0.
                    profileDimension = PointUtils.GetDistance(perpendicularToAxisFirst, perpendicularToAxisLast);
                }
            }
            return profileDimension;
        }

        /// <summary>
        /// Obtiene un loop cerrado de la curvas que tiene que estar en orden de sentido tratan de tener los mas
        /// cercanos tanto a la derecha como a la izquierda
        /// </summary>
        /// <param name="curves"></param>
        /// <returns></returns>
        public static List<Curve> GetContiguosCurvesFromIntersectingLines(List<Curve> curves)
        {
            // A non-null result means the input could already be ordered into a chain, so no
            // splitting is needed.
            var contiguosCurves = curves.GetContiguosCurves();
            if(contiguosCurves != null)
            {
                return contiguosCurves;
            }
            var processedCurves = new List<Curve>();
            var remainedLines = new Queue<Curve>(curves);
            // The first curve seeds the search as the current piece, and the chain starts empty.
            var current = remainedLines.Dequeue();
            var currentProcessedCurves = new List<Curve>();
            processedCurves = GetTrimedCurves(current, remainedLines, currentProcessedCurves);
            // If the search finds no closed chain, it falls back to ordering the untouched input
            // curves.
            if (CollectionUtils.IsNullOrEmptyIList(processedCurves))
            {
                processedCurves = curves.GetContiguosCurves();
            }
            else
            {
                // The trimmed pieces are passed through the ordering helper again to produce the
                // final sequence.
                processedCurves = processedCurves.GetContiguosCurves();
            }

            return processedCurves;
        }

        /// <summary>
        /// Recursive step. current is the piece being extended, remained holds the curves not yet
        /// joined, and processedCurves is the chain built so far. It finds the first remaining
        /// curve that intersects current, appends one piece of current to the chain, and recurses
        /// with a piece of the other curve as the new current. It returns null to make the caller
        /// try the next combination.
        /// </summary>
        private static List<Curve> GetTrimedCurves(Curve current, Queue<Curve> remained, List<Curve> processedCurves)
        {
            var remainedCount = remained.Count;
            IList<Tuple<Curve, Curve>> splitedCurveCombinations = null;
            if (remainedCount == 0)
            {
                // Closing the loop needs at least two chain pieces, because the check below uses
                // indices 0 and 1 as well as the last index.
                if (processedCurves.Count < 2)
                {
                    return null;
                }
                // With no curves left, the candidates come from splitting current against the
                // first chain piece, which is the step that closes the loop.
                splitedCurveCombinations = GetSplitedCurveCombinations(current, processedCurves[0]);
            }
            else
            {
                // Curves that do not intersect current are enqueued again, so the queue keeps
                // every unused curve. Only the matching curve is removed.
                for (int i = 0; i < remainedCount; i++)
                {
                    var remainedCurve = remained.Dequeue();
                    splitedCurveCombinations = GetSplitedCurveCombinations(current, remainedCurve);
                    // If no remaining curve intersects, the last empty result is left here, and
                    // the method returns null below.
                    if (splitedCurveCombinations.Count > 0)
                    {
                        break;
                    }
                    remained.Enqueue(remainedCurve);
                }
            }

            if (!CollectionUtils.IsNullOrEmpty(splitedCurveCombinations))
            {
                foreach (var combination in splitedCurveCombinations)
                {
                    if (remainedCount == 0)
                    {
                        // A closing pair is accepted only when Item1 touches the last chain piece
                        // and Item2 touches the second chain piece. Item2 then replaces the first
                        // piece and Item1 is appended.
                        var intPointWithFirstCurve = IntersectionUtils.GetCurvesIntersectionPoint(combination.Item1, processedCurves[processedCurves.Count-1]);
                        var intPointWithLastCurve = IntersectionUtils.GetCurvesIntersectionPoint(combination.Item2, processedCurves[1]);
                        if (intPointWithFirstCurve != null && intPointWithLastCurve != null)
                        {
                            processedCurves[0] = combination.Item2;
                            processedCurves.Add(combination.Item1);
                            return processedCurves;
                        }
                        continue;
                    }
                    // Copies of the chain and the queue keep a failed branch from changing the
                    // state that the next combination starts from.
                    var processedCurvesCopy = new List<Curve>(processedCurves);
                    processedCurvesCopy.Add(combination.Item1);

                    var remainedCopy = new Queue<Curve>(remained);
                    var trimedCurves = GetTrimedCurves(combination.Item2, remainedCopy, processedCurvesCopy);
                    if (trimedCurves != null)
                    {
                        return trimedCurves;
                    }
                    continue;
                }

            }

            return null;
        }

        /// <summary>
        /// Returns pairs of pieces around the intersection point of the two curves, or an empty
        /// list when they do not intersect. A curve touched at one of its endpoints stays whole,
        /// while a curve crossed in its interior is split in two. Every first piece is paired with
        /// every second piece. For example, if curve1 is crossed in its middle and curve2 at its
        /// end, the method gives 2 × 1 = 2 pairs.
        /// </summary>
        private static IList<Tuple<Curve, Curve>> GetSplitedCurveCombinations(Curve curve1, Curve curve2)
        {
            var curves = new List<Tuple<Curve, Curve>>();
            var intPoint = IntersectionUtils.GetCurvesIntersectionPoint(curve1, curve2);
            if (intPoint != null)
            {
                var curve1First = CurveUtils.GetEndPoint(curve1, 0);
                var curve1Last = CurveUtils.GetEndPoint(curve1, 1);
                var curve2First = CurveUtils.GetEndPoint(curve2, 0);
                var curve2Last = CurveUtils.GetEndPoint(curve2, 1);
                var firstCurveList = new List<Curve>();
                var secondCurveList = new List<Curve>();
                // Endpoint contact is tested with a tolerant comparison of the distance to zero,
                // so near-coincident points count as endpoints.
                if (DoubleUtilities.IsDoublesEqual(0, PointUtils.GetDistance(curve1First, intPoint)) ||
                    DoubleUtilities.IsDoublesEqual(0, PointUtils.GetDistance(curve1Last, intPoint)))
                {
                    firstCurveList.Add(curve1);
                }
                else
                {
                    var curve1Splited = CurveUtils.SplitCurve(curve1, intPoint);
                    if (!CollectionUtils.IsNullOrEmptyIList(curve1Splited))
                    {
                        firstCurveList.Add(curve1Splited[0]);
                        firstCurveList.Add(curve1Splited[1]);
                    }
                }

                if (DoubleUtilities.IsDoublesEqual(0, PointUtils.GetDistance(curve2First, intPoint)) ||
                    DoubleUtilities.IsDoublesEqual(0, PointUtils.GetDistance(curve2Last, intPoint)))
                {
                    secondCurveList.Add(curve2);
                }
                else
                {
                    // The pieces of the second curve are built as straight bound lines from each
                    // endpoint to the intersection, whatever the shape of the original curve.
                    secondCurveList.Add(LineUtils.NewLineBound(curve2First, intPoint));
                    secondCurveList.Add(LineUtils.NewLineBound(intPoint, curve2Last));
                    var curve2Splited = CurveUtils.SplitCurve(curve2, intPoint);
                    if (!CollectionUtils.IsNullOrEmptyIList(curve2Splited))
                    {
                        firstCurveList.Add(curve2Splited[0]);
                        firstCurveList.Add(curve2Splited[1]);
                    }
                }
                foreach (var firstCurve in firstCurveList)
                {
                    foreach (var secondCurve in secondCurveList)
                    {
                        curves.Add(new Tuple<Curve, Curve>(firstCurve, secondCurve));
                    }
                }
            }
            return curves;
        }
    }
}
