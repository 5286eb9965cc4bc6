namespace AlvoNo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// How a join item is placed.
    /// </summary>
    public class JoinItemDefinition
    {
        public bool Rotate90 { get; set; }

        public JoinItemRotatedPositionType RotatedPosition { get; set; }
    }
}
