using System.Collections.Generic;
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
        /// One dimension for an element located by a line; none for any other element. A null view
        /// is taken from the view provider.
        /// </summary>
        public IList<Dimension> MeasureElement(Element element, ElementMeasureRule rule, View view)
        {
            var dimensions = new List<Dimension>();
            if ((element.Location as LocationCurve)?.Curve is Line line)
            {
                var references = new ReferenceArray();
                references.Append(new Reference(element));
                references.Append(new Reference(element));
                dimensions.Add(Dimensioner.CreateDimension(view ?? _viewProvider?.Provide(), line, references));
            }
            return dimensions;
        }
    }
}
