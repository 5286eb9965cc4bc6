namespace AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
/// <summary>
/// How the end of a member is lengthened.
/// </summary>
public enum EndLengthenType {
    AutoCalculatedFromProfile,
    ExternallyLengthenedByOtherElements
}
