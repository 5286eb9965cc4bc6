/*
 * Gets the planar faces of a floor's top-under-finish layer; the floor is fixed when the extractor
 * is built and cannot be null.
 */
using System;
using AlvoNo.ElementUtils;
using Autodesk.Revit.DB;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit
{
    internal class FloorFaceExtractor
    {
        private Floor _floor;

        public FloorFaceExtractor(Floor floor)
        {
            if (floor == null)
            {
                throw new ArgumentNullException("floor");
            }

            _floor = floor;
        }

        public System.Collections.Generic.List<PlanarFace> Extract()
        {
            return _floor.GetPlanarFaces(LayerType.TopUnderFinish);
        }
    }
}
