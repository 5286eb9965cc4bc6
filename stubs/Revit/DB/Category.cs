// Stand-in for Revit's Autodesk.Revit.DB.Category: a named built-in category.
namespace Autodesk.Revit.DB
{
    public class Category
    {
        public Category(BuiltInCategory builtInCategory, string name = null)
        {
            BuiltInCategory = builtInCategory;
            Id = new ElementId((int)builtInCategory);
            Name = name ?? builtInCategory.ToString().Replace("OST_", "");
        }

        public ElementId Id { get; }
        public string Name { get; }
        public BuiltInCategory BuiltInCategory { get; }
    }
}
