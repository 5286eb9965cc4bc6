namespace AlvoNo.Revit.FramingDimensioning.BusinessLogic.Measure.Enums
{
    public enum MeasurementCategory
    {
        None,
        Sloped
    }
}
