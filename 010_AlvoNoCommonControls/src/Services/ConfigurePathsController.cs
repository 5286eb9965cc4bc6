using AlvoNo.Common.DTO;

namespace AlvoNo.CommonControls.Services
{
    /// <summary>
    /// Gives the library paths: the user's saved settings, else the initial personal path.
    /// </summary>
    public class ConfigurePathsController
    {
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
            return new ConfigPaths { PersonalPath = _initialPersonalPath };
        }

        /// <summary>
        /// The path in use.
        /// </summary>
        public string GetActiveLocation()
        {
            return GetSettings().GetPath();
        }
    }
}
