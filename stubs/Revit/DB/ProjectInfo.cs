// Stand-in for Revit's Autodesk.Revit.DB.ProjectInfo: the document's one project information element.
namespace Autodesk.Revit.DB
{
    public class ProjectInfo : Element
    {
        public ProjectInfo(Document document) : base(document)
        {
            Category = new Category(BuiltInCategory.OST_ProjectInformation);
            Name = "Project Information";
        }
    }
}
