/*
 * Holds data-load options: two flags, both false by default, and a path that starts empty.
 */
using System.IO;

namespace AlvoNo.Revit.RAS.Forms
{
    public class DataLoadConfigurationFields
    {
        public bool RoomFromProject = false;
        public bool SpaceFromProject = false;

        public string
            Path = string.Empty;

        public DataLoadConfigurationFields()
            : base()
        {
        }

        /// <summary>
        /// Sets only the path, leaving both flags false.
        /// </summary>
        public DataLoadConfigurationFields(string path)
        {
            Path = path;
        }
    }
}
