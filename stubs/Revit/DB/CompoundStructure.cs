// Stand-in for Revit's Autodesk.Revit.DB.CompoundStructure: the layers of a wall, floor or roof type
// (from the exterior side) and which of them are the core.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class CompoundStructure
    {
        private readonly List<CompoundStructureLayer> _layers;
        private readonly int _firstCore;
        private readonly int _lastCore;

        /// <summary>Layers from the exterior side; all of them are core unless the core boundary is given.</summary>
        public CompoundStructure(IEnumerable<CompoundStructureLayer> layers) { _layers = new List<CompoundStructureLayer>(layers); _lastCore = _layers.Count - 1; }

        public CompoundStructure(IEnumerable<CompoundStructureLayer> layers, int firstCoreLayerIndex, int lastCoreLayerIndex) : this(layers)
        {
            _firstCore = firstCoreLayerIndex;
            _lastCore = lastCoreLayerIndex;
        }

        public IList<CompoundStructureLayer> GetLayers() => _layers.ToArray();

        public int GetFirstCoreLayerIndex() => _firstCore;

        public int GetLastCoreLayerIndex() => _lastCore;

        public double GetWidth() => System.Linq.Enumerable.Sum(_layers, l => l.Width);
    }
}
