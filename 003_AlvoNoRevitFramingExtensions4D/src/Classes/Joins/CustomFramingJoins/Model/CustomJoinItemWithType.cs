namespace AlvoNo.Revit.FramingExtensions4D.Classes.Joins.CustomFramingJoins.Model
{
    /// <summary>
    /// A join item with its placement and its member type.
    /// </summary>
    public class CustomJoinItemWithType
    {
        public JoinItemDefinition JoinItemDefinition { get; set; }

        public JoinItemTypeDefinition TypeDefinition { get; set; }
    }
}
