// Stand-in for Revit's Autodesk.Revit.DB.Settings: the document's settings (its categories).
namespace Autodesk.Revit.DB
{
    public class Settings
    {
        internal Settings(Document document) { Categories = new Categories(document); }

        public Categories Categories { get; }
    }
}
