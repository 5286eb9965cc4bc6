// Stand-in for Revit's Autodesk.Revit.DB.PhaseArray: the document's phases in order.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class PhaseArray : IEnumerable
    {
        private readonly List<Phase> _phases;

        public PhaseArray(IEnumerable<Phase> phases) { _phases = new List<Phase>(phases); }

        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public Phase this[int index] => _phases[index];

        public IEnumerator GetEnumerator() => _phases.GetEnumerator();
    }
}
