namespace AlvoNo.Common.DTO;

/// <summary>
/// The library paths the user configured: the personal path, and the company path when the
/// company one is in use.
/// </summary>
public class ConfigPaths
{
    public string PersonalPath { get; set; }

    public string CompanyPath { get; set; }

    public bool UseCompanyPath { get; set; }

    /// <summary>
    /// The path in use.
    /// </summary>
    public string GetPath()
    {
        return UseCompanyPath && !string.IsNullOrEmpty(CompanyPath) ? CompanyPath : PersonalPath;
    }
}
