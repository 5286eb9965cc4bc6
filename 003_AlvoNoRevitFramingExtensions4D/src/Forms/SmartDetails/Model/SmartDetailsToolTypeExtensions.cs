namespace AlvoNo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;

public static class SmartDetailsToolTypeExtensions
{
    public static bool IsMepHanges(this SmartDetailsToolType toolType)
    {
        return toolType == SmartDetailsToolType.MepHanges;
    }
}
