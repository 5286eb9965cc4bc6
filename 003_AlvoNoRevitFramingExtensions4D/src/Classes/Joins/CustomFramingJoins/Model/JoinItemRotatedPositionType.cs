namespace AlvoNo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// Where a rotated join item sits.
    /// </summary>
    public enum JoinItemRotatedPositionType
    {
        AutomaticDepthByJoining
    }
}
