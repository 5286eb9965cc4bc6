using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.Revit.Extentions.Calculate.Areas;

/// <summary>
/// The room parameters AreasCalculator writes, stored in the user data folder.
/// </summary>
public class AreasCalculatorSettings
{
    public string WindowAreaParameter = "Window Area";
    public string DoorAreaParameter = "Door Area";
    public string FloorAreaParameter = "Floor Area";
    public string FloorElevationParameter = "Floor Elevation";

    /// <summary>
    /// The stored settings, or the defaults when none are stored.
    /// </summary>
    public static AreasCalculatorSettings Load()
    {
        return ApplicationData.DeserializeXml(typeof(AreasCalculatorSettings), AreasCalculator.ConfigurationFile) as AreasCalculatorSettings ?? new AreasCalculatorSettings();
    }
}
