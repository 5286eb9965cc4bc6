namespace AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;
/// <summary>
/// A member type as a saved configuration stores it.
/// </summary>
public class SerializedType {
    public string TypeName { get; set; }
    public string TypeFamilyName { get; set; }
    public string TypeUID { get; set; }
    public double Width { get; set; }
    public double Depth { get; set; }
}
