namespace AlvoNo.Revit.UnitUtilities.Extensions
{
    public static class UnitExtensions
    {
    }
}
