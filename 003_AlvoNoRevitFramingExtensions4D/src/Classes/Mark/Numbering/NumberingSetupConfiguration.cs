namespace AlvoNo.Revit.FramingExtensions4D.Classes.Mark.Numbering;
/// <summary>
/// A saved numbering setup.
/// </summary>
public class NumberingSetupConfiguration {
}
