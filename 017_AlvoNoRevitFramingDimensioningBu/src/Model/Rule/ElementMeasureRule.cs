using Autodesk.Revit.DB;

namespace AlvoNo.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    /// <summary>
    /// How an element is measured: the dimension type its dimensions get.
    /// </summary>
    public class ElementMeasureRule
    {
        public DimensionType DimensionType { get; set; }
    }
}
