namespace AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.Opening.OpeningModel.Configurations;
/// <summary>
/// Settings of the cripple studs above an opening.
/// </summary>
public class TopCrippleSettings {
}
