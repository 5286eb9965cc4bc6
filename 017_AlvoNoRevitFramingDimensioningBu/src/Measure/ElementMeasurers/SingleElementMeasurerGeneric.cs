using Autodesk.Revit.DB;
using System.Collections.Generic;

using AlvoNo.Geometry;
using AlvoNo.Revit.FramingDimensioning.BusinessLogic.Model.Rule;
using AlvoNo.ElementUtils;
using AlvoNo.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers.Generic;
using AlvoNo.Common.ValueProviders.Implementations;
using AlvoNo.Revit.FramingDimensioning.DataAccess.Repositories;
using AlvoNo.ElementExtentions;
using AlvoNo.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurer;
using AlvoNo.Common.ValueProviders.Interfaces;

namespace AlvoNo.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurers
{
  /// <summary>
  /// Measures one element per call by building a fresh generic measurer, giving it the rule's
  /// dimension type and, when one is set, the view, then passing the element and rule on to it.
  /// </summary>
  public class SingleElementMeasurerGeneric : IElementMeasurer<Element>
  {
    private DocumentContainer _docH;
    private ElementMeasureRule _measurementRule;
    private DimensionTypesRepository _dimensionTypeProvider;
    /// <summary>
    /// May be null; Measure still works then, building the measurer without a view provider and
    /// passing null on.
    /// </summary>
    private View _view;
    public SingleElementMeasurerGeneric(DocumentContainer docH, ElementMeasureRule rule,
        DimensionTypesRepository dimensionTypeProvider, View view)
    {
      _docH = docH;
      _measurementRule = rule;
      _dimensionTypeProvider = dimensionTypeProvider;
      _view = view;
    }

    public IEnumerable<Dimension> Measure(Element item)
    {
      // Stays null, not an empty list, when the item is null, so callers must check for null.
      IList<Dimension> dimentions = null;

      if (item is not null)
      {

        ElementMeasurerGeneric elementMeasurer = default;

        if (_view != null)
        {
          // The view is wrapped in a provider that hands back this stored view.
          elementMeasurer = new ElementMeasurerGeneric(_docH.UiDoc, new QuickProvider<View>(_view));
        }
        else 
        {
          elementMeasurer = new ElementMeasurerGeneric(_docH.UiDoc);
        }

        // Looked up by the rule's type id and set before MeasureElement, because each call makes a
        // new measurer with no type of its own.
        elementMeasurer.Dimensioner.DimensionType = _dimensionTypeProvider.GetDimensionType(_measurementRule.DimensionType.Id);

        dimentions = elementMeasurer.MeasureElement(item, _measurementRule, _view);


      }

      return dimentions;


    }
  }



}
