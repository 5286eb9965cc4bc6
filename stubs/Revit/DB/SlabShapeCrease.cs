// Stand-in for Revit's Autodesk.Revit.DB.SlabShapeCrease: a split line of a slab between two points.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class SlabShapeCrease
    {
        internal SlabShapeCrease(SlabShapeVertex start, SlabShapeVertex end, SlabShapeCreaseType type)
        {
            EndPoints = new List<SlabShapeVertex> { start, end };
            CreaseType = type;
        }

        public IList<SlabShapeVertex> EndPoints { get; }
        public SlabShapeCreaseType CreaseType { get; }
    }
}
