/*
 * Builds a CreaseInfo from a slab shape crease by drawing a bound line between the positions of
 * the first two vertices in its EndPoints collection.
 */
using Autodesk.Revit.DB;
using AlvoNo.Geometry;
using System;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.SlabShape
{
    public static class CreaseInfoManager
    {
        public static CreaseInfo GetBySlabShapeCrease(SlabShapeCrease crease)
        {
            if(crease == null)
            {
                throw new ArgumentNullException(nameof(crease));
            }

            XYZ startPoint = null;
            XYZ endPoint = null;
            // The first vertex becomes the start and the second the end; the loop stops after the
            // second, so any further end points are ignored.
            foreach (SlabShapeVertex item in crease.EndPoints)
            {
                if(startPoint == null)
                {
                    startPoint = item.Position;
                    continue;
                }

                if(endPoint == null)
                {
                    endPoint = item.Position;
                    break;
                }
            }

            return new CreaseInfo(LineUtils.NewLineBound(startPoint, endPoint));
        }
    }

}
