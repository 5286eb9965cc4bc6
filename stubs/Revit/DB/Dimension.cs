// Stand-in for Revit's Autodesk.Revit.DB.Dimension: a dimension drawn in a view along a line
// between references; created by Document.Create.NewDimension.
namespace Autodesk.Revit.DB
{
    public class Dimension : Element
    {
        internal Dimension(Document document, View view, Line line, ReferenceArray references) : base(document)
        {
            View = view;
            References = references;
        }

        public View View { get; }
        public ReferenceArray References { get; }
        public DimensionType DimensionType { get; set; }
    }
}
