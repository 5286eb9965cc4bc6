namespace AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;
/// <summary>
/// A member type of the project: family, name, unique id and size.
/// </summary>
public class CommonTypeInfoBase {
    public string TypeName { get; set; }
    public string TypeFamilyName { get; set; }
    public string TypeUID { get; set; }
    public double Width { get; set; }
    public double Depth { get; set; }
}
