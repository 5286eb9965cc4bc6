namespace AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.OpeningModel.Configurations.LayeredTypes;
/// <summary>
/// A member type as a saved configuration stores it: family, name, unique id and size.
/// </summary>
public class SerializedType : CommonTypeInfoBase {
}
