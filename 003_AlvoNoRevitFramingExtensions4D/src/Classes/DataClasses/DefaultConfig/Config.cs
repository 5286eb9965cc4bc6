namespace AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
/// <summary>
/// A framing configuration.
/// </summary>
public class Config {
    public enum ConfigurationType {
        Wood,
        WoodLog,
        Siding,
        VerticalSiding,
        Batting
    }
}
