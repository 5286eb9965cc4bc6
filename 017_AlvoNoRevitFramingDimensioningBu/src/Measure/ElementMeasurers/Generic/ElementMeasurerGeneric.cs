using System.Collections.Generic;
using System.Linq;
using AlvoNo.Common.ValueProviders.Implementations;
using AlvoNo.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers.Generic
{
    /// <summary>
    /// Measures an element along its location line, from its start to its end.
    /// </summary>
    public class ElementMeasurerGeneric
    {
        private readonly QuickProvider<View> _viewProvider;

        public ElementMeasurerGeneric(UIDocument uiDoc)
            : this(uiDoc, null)
        {
        }

        public ElementMeasurerGeneric(UIDocument uiDoc, QuickProvider<View> viewProvider)
        {
            _viewProvider = viewProvider;
            Dimensioner = new Dimensioner(uiDoc.Document);
        }

        public Dimensioner Dimensioner { get; }

        /// <summary>
        /// One dimension for an element located by a line, between the end references of its coarse
        /// geometry line; none for any other element. A null view is taken from the view provider.
        /// </summary>
        public IList<Dimension> MeasureElement(Element element, ElementMeasureRule rule, View view)
        {
            var dimensions = new List<Dimension>();
            if ((element.Location as LocationCurve)?.Curve is Line line)
            {
                var references = new ReferenceArray();
                Curve geometryCurve = element.get_Geometry(new Options { ComputeReferences = true, DetailLevel = ViewDetailLevel.Coarse }).OfType<Curve>().First();
                references.Append(geometryCurve.GetEndPointReference(0));
                references.Append(geometryCurve.GetEndPointReference(1));
                dimensions.Add(Dimensioner.CreateDimension(view ?? _viewProvider?.Provide(), line, references));
            }
            return dimensions;
        }
    }
}
