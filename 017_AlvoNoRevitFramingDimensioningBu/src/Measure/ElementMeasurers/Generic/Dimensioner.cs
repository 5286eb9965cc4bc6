using Autodesk.Revit.DB;

namespace AlvoNo.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers.Generic
{
    /// <summary>
    /// Creates dimensions of one dimension type in a document.
    /// </summary>
    public class Dimensioner
    {
        private readonly Document _doc;

        public Dimensioner(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// Null leaves the document's default dimension type.
        /// </summary>
        public DimensionType DimensionType { get; set; }

        public Dimension CreateDimension(View view, Line line, ReferenceArray references)
        {
            return _doc.Create.NewDimension(view, line, references, DimensionType);
        }
    }
}
