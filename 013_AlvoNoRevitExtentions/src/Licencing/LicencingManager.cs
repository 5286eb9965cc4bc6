namespace AlvoNo.Revit.Extentions.Licencing;

public static class LicencingManager
{
    /// <summary>
    /// Whether About boxes offer the licence button.
    /// </summary>
    public static bool ShowLicButton = true;
}
