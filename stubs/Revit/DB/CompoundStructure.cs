// Stand-in for Revit's Autodesk.Revit.DB.CompoundStructure: the layers of a wall, floor or roof type.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class CompoundStructure
    {
        private readonly List<CompoundStructureLayer> _layers;

        public CompoundStructure(IEnumerable<CompoundStructureLayer> layers) { _layers = new List<CompoundStructureLayer>(layers); }

        public IList<CompoundStructureLayer> GetLayers() => _layers.ToArray();
    }
}
