using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.FramingDimensioning.BusinessLogic.Measure.ElementMeasurer
{
    /// <summary>
    /// Dimensions one item.
    /// </summary>
    public interface IElementMeasurer<T>
    {
        IEnumerable<Dimension> Measure(T item);
    }
}
