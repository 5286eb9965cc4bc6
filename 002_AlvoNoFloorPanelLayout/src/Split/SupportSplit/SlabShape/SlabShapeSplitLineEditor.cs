/*
 * Edits the slab shape of one floor: it adds split lines between crease end points, sorts existing
 * shape creases against stored edge records, and resets the shape. Every method asks the floor for
 * its SlabShapeEditor again through GetSlabShapeEditorExtension rather than caching it. The
 * app-created and user-created lookups classify ShapeCrease creases by whether both end points lie
 * within 0.001 of an edge line rebuilt from an EdgeInfo. The user-created test also requires
 * matching directions.
 */
using Autodesk.Revit.DB;
using AlvoNo.ElementUtils;
using AlvoNo.Geometry;
using AlvoNo.Utilities.Extensions;
using System;
using System.Collections.Generic;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.SlabShape
{
    public class SlabShapeSplitLineEditor
    {
        private Floor _floor;

        public SlabShapeSplitLineEditor(Floor floor)
        {
            if (floor == null)
            {
                throw new ArgumentNullException(nameof(floor));
            }

            this._floor = floor;
        }

        /// <summary>
        /// Adds one split line for the crease and returns the creases the editor created for it.
        /// </summary>
        public IEnumerable<SlabShapeCrease> Add(CreaseInfo creaseInfo)
        {
            if(creaseInfo == null)
            {
                throw new ArgumentNullException(nameof(creaseInfo));
            }

            return Create(creaseInfo);
        }

        /// <summary>
        /// Creases are added one by one in list order, and the creases returned for each are
        /// discarded; a null item throws from the single-item overload.
        /// </summary>
        public void Add(IList<CreaseInfo> creaseInfos)
        {
            if (creaseInfos == null)
            {
                throw new ArgumentNullException(nameof(creaseInfos));
            }

            foreach (var item in creaseInfos)
            {
                Add(item);
            }
        }

        /// <summary>
        /// EnableExt runs before any point is added, and Regenerate runs after both points, so the
        /// new vertices report their model positions before their heights are compared.
        /// </summary>
        private IEnumerable<SlabShapeCrease> Create(CreaseInfo creaseInfo)
        {
            SlabShapeEditor editor = _floor.GetSlabShapeEditorExtension();
            editor.EnableExt();

            var svertex1 = editor.AddPoint(creaseInfo.StartPoint);
            var svertex2 = editor.AddPoint(creaseInfo.EndPoint);

            _floor.Document.Regenerate();

            // A vertex that ended above the requested height, as judged by IsMoreAndNotEqual, is
            // deleted and added again at the same coordinates before the split line is drawn.
            if (svertex1.Position.Z.IsMoreAndNotEqual(creaseInfo.StartPoint.Z))
            {
                editor.DeletePoint(svertex1);
                svertex1 = editor.AddPoint(new XYZ(creaseInfo.StartPoint.X, creaseInfo.StartPoint.Y, creaseInfo.StartPoint.Z));
            }

            if (svertex2.Position.Z.IsMoreAndNotEqual(creaseInfo.EndPoint.Z))
            {
                editor.DeletePoint(svertex2);
                svertex2 = editor.AddPoint(new XYZ(creaseInfo.EndPoint.X, creaseInfo.EndPoint.Y, creaseInfo.EndPoint.Z));
            }

            return editor.AddSplitLine(svertex1, svertex2);
        }

        /// <summary>
        /// Returns ShapeCrease creases whose two end points both lie within 0.001 of at least one
        /// edge line. Each crease is added at most once, because the edge loop breaks on the first
        /// match. edgeInfos must be non-null once a ShapeCrease is met.
        /// </summary>
        private IList<CreaseInfo> GetAppCreatedCreaseInfos(List<Persistance.EdgeInfo> edgeInfos)
        {
            var creaseInfos = new List<CreaseInfo>();
            SlabShapeEditor editor = _floor.GetSlabShapeEditorExtension();
            var creases = editor.SlabShapeCreases;
            foreach (SlabShapeCrease creaseElement in creases)
            {
                if (creaseElement.CreaseType == SlabShapeCreaseType.ShapeCrease)
                {
                    var creaseInfo = CreaseInfoManager.GetBySlabShapeCrease(creaseElement);
                    foreach (var edgeInfo in edgeInfos)
                    {
                        var edgeLine = LineUtils.NewLineBound(edgeInfo.StartPoint.GetXYZ(), edgeInfo.EndPoint.GetXYZ());
                        if (edgeLine.IsOnCurve(creaseInfo.StartPoint, 0.001) && edgeLine.IsOnCurve(creaseInfo.EndPoint,0.001))
                        {
                            creaseInfos.Add(creaseInfo);
                            break;
                        }
                    }
                }
            }

            return creaseInfos;
        }

        /// <summary>
        /// Works as the complement of the app-created set, with a stricter match. A crease is left
        /// out only if some edge contains both its end points and IsVectorsEqualAnySide holds for
        /// the edge and crease directions; every other ShapeCrease crease is returned.
        /// </summary>
        public IList<CreaseInfo> GetUserCreatedCreaseInfos(
            IEnumerable<Persistance.EdgeInfo> edgeInfos)
        {
            var creaseInfos = new List<CreaseInfo>();
            SlabShapeEditor editor = _floor.GetSlabShapeEditorExtension();
            var creases = editor.SlabShapeCreases;
            foreach (SlabShapeCrease creaseElement in creases)
            {
                if (creaseElement.CreaseType == SlabShapeCreaseType.ShapeCrease)
                {
                    var creaseInfo = CreaseInfoManager.GetBySlabShapeCrease(creaseElement);
                    bool isAddOrThrough = false;
                    foreach (var edgeInfo in edgeInfos)
                    {
                        var edgeLine = LineUtils.NewLineBound(edgeInfo.StartPoint.GetXYZ(), edgeInfo.EndPoint.GetXYZ());
                        if (edgeLine.IsOnCurve(creaseInfo.StartPoint, 0.001) && edgeLine.IsOnCurve(creaseInfo.EndPoint, 0.001) && edgeLine.GetVectorOfCurve().IsVectorsEqualAnySide(creaseInfo.Line.GetVectorOfCurve()))
                        {
                            isAddOrThrough = true;
                            break;
                        }
                    }

                    if (!isAddOrThrough)
                    {
                        creaseInfos.Add(creaseInfo);
                    }
                }
            }

            return creaseInfos;
        }

        /// <summary>
        /// Calls ResetSlabShape on the floor's editor, which clears the slab shape edits, including
        /// split lines added through this class.
        /// </summary>
        public void Reset()
        {
            SlabShapeEditor editor = _floor.GetSlabShapeEditorExtension();
            editor.ResetSlabShape();
        }

        public bool IsLineIntersectingAnyAppCreaser(Line line, List<Persistance.EdgeInfo> edgeInfos)
        {
            if (line == null)
            {
                throw new ArgumentNullException(nameof(line));
            }

            if (edgeInfos == null)
            {
                throw new ArgumentNullException(nameof(edgeInfos));
            }

            // A floor without a slab shape editor has no creases to match, so the answer is false.
            SlabShapeEditor editor = _floor.GetSlabShapeEditorExtension();
            if(editor == null)
            {
                return false;
            }
            var creases = GetAppCreatedCreaseInfos(edgeInfos);
            foreach (var creaseInfo in creases)
            {
                // Tests the line against each app-created crease line with IsOnCurve and tolerance
                // 0.001; the first hit returns true.
                if(line.IsOnCurve(creaseInfo.Line, 0.001))
                {
                    return true;
                }
            }

            return false;
        }

    }
}
