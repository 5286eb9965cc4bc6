namespace AlvoNo.Revit.FramingExtensions4D.Classes.Framing.CustomJoins;
/// <summary>
/// A join item after analysis of the connection.
/// </summary>
public class CustomJoinItemAnalyzed
{
}
