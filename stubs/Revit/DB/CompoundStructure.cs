// Stand-in for Revit's Autodesk.Revit.DB.CompoundStructure: the layers of a wall or floor type.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class CompoundStructure
    {
        private readonly List<CompoundStructureLayer> _layers;

        public CompoundStructure(IEnumerable<CompoundStructureLayer> layers) { _layers = layers.ToList(); }

        public IList<CompoundStructureLayer> GetLayers() => _layers.ToList();
        public double GetWidth() => _layers.Sum(l => l.Width);
    }
}
