/*
 * Holds a single path string, which is empty unless set through the constructor or the public
 * field.
 */
namespace AlvoNo.Revit.SmartFloors.Forms
{
    public class DataLoadConfigurationFields
    {
        public string Path = string.Empty;
        public DataLoadConfigurationFields()
        {
            
        }
        public DataLoadConfigurationFields(string path)
        {
            Path = path;
        }
    }
}
