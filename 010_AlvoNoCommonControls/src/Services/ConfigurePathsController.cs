using AlvoNo.Common.DTO;
using AlvoNo.CommonControls.UI;
using AlvoNo.Utilities.AppDomainUtils;

namespace AlvoNo.CommonControls.Services;

/// <summary>
/// The library paths the user configured, kept in the user's settings folder: the personal
/// path (the initial one until the user chooses another) and a company path.
/// </summary>
public class ConfigurePathsController
{
    private const string FileName = "ConfigPaths.xml";
    private string _initialPersonalPath;

    public static ConfigurePathsController Create()
    {
        return new ConfigurePathsController();
    }

    public ConfigurePathsController SetInitialPersonalPath(string path)
    {
        _initialPersonalPath = path;
        return this;
    }

    public ConfigPaths GetSettings()
    {
        var settings = ApplicationData.DeserializeXml(typeof(ConfigPaths), FileName, true) as ConfigPaths ?? new ConfigPaths();
        if (string.IsNullOrEmpty(settings.PersonalPath))
        {
            settings.PersonalPath = _initialPersonalPath;
        }
        return settings;
    }

    /// <summary>
    /// The path in use.
    /// </summary>
    public string GetActiveLocation()
    {
        return GetSettings().GetPath();
    }

    public void Save(ConfigPaths settings)
    {
        ApplicationData.SerializeXml(settings, FileName);
    }

    /// <summary>
    /// Lets the user choose the paths; OK saves them. True when saved.
    /// </summary>
    public bool ShowDialog(string title)
    {
        var settings = GetSettings();
        using (var form = new ConfigurePathsForm(settings) { Text = title })
        {
            if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }
        }
        Save(settings);
        return true;
    }
}
