// Stand-in for Revit's Autodesk.Revit.DB.Categories: the document's categories by built-in category.
namespace Autodesk.Revit.DB
{
    public class Categories
    {
        public Category get_Item(BuiltInCategory category) => new Category(category);

        [System.Runtime.CompilerServices.IndexerName("ItemByCategory")]
        public Category this[BuiltInCategory category] => get_Item(category);
    }
}
