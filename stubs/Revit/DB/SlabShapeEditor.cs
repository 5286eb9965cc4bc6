// Stand-in for Revit's Autodesk.Revit.DB.SlabShapeEditor: the points and split lines (creases)
// drawn on a slab. Changes are undone when the transaction rolls back.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class SlabShapeEditor
    {
        private readonly Element _host;
        private List<SlabShapeVertex> _vertices = new List<SlabShapeVertex>();
        private List<SlabShapeCrease> _creases = new List<SlabShapeCrease>();
        private bool _enabled;

        internal SlabShapeEditor(Element host) { _host = host; }

        public bool IsEnabled => _enabled;
        public IEnumerable<SlabShapeCrease> SlabShapeCreases => _creases.ToArray();

        public void Enable() => Change(() => _enabled = true);

        public void ResetSlabShape() => Change(() =>
        {
            _vertices = new List<SlabShapeVertex>();
            _creases = new List<SlabShapeCrease>();
        });

        public SlabShapeVertex AddPoint(XYZ location)
        {
            var vertex = new SlabShapeVertex(location);
            Change(() => _vertices.Add(vertex));
            return vertex;
        }

        public void DeletePoint(SlabShapeVertex vertex) => Change(() =>
        {
            _vertices.Remove(vertex);
            _creases.RemoveAll(c => c.EndPoints.Contains(vertex));
        });

        public IList<SlabShapeCrease> AddSplitLine(SlabShapeVertex startVertex, SlabShapeVertex endVertex)
        {
            var crease = new SlabShapeCrease(startVertex, endVertex, SlabShapeCreaseType.ShapeCrease);
            Change(() => _creases.Add(crease));
            return new List<SlabShapeCrease> { crease };
        }

        // Each change keeps a copy of the state before it for the document's undo log.
        private void Change(System.Action change)
        {
            var vertices = new List<SlabShapeVertex>(_vertices);
            var creases = new List<SlabShapeCrease>(_creases);
            var enabled = _enabled;
            change();
            _host.Document?.RecordUndo(() =>
            {
                _vertices = vertices;
                _creases = creases;
                _enabled = enabled;
            });
        }
    }
}
