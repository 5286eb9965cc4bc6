// Stand-in for Revit's Autodesk.Revit.DB.Dimension: a dimension drawn in a view along a line
// between references; created by Document.Create.NewDimension.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Dimension : Element
    {
        internal Dimension(Document document, View view, Line line, ReferenceArray references) : base(document)
        {
            View = view;
            _line = line;
            References = references;
        }

        private readonly Line _line;

        /// <summary>Of two references: the distance between their points along the dimension line; null otherwise.</summary>
        public double? Value
        {
            get
            {
                var points = References.Cast<Reference>().Select(r => r.GlobalPoint).ToList();
                if (points.Count != 2 || points.Contains(null))
                    return null;
                return System.Math.Abs((points[1] - points[0]).DotProduct(_line.Direction));
            }
        }

        public View View { get; }
        public ReferenceArray References { get; }
        public DimensionType DimensionType { get; set; }
    }
}
