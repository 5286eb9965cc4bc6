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

        private readonly CategoryNameMap _subCategories = new CategoryNameMap();
        private GraphicsStyle _projectionStyle;

        /// <summary>A subcategory of the parent (what Categories.NewSubcategory makes).</summary>
        internal Category(Category parent, string name, ElementId id)
        {
            Name = name;
            Id = id;
            BuiltInCategory = BuiltInCategory.INVALID;
        }

        public CategoryNameMap SubCategories => _subCategories;

        public GraphicsStyle GetGraphicsStyle(GraphicsStyleType styleType) => _projectionStyle;

        internal void SetGraphicsStyle(GraphicsStyle style) => _projectionStyle = style;
    }
}
