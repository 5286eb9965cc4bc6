// Stand-in for Revit's Autodesk.Revit.DB.Categories: the document's categories by built-in
// category, with the subcategories (line styles) made in it.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Categories
    {
        private readonly Document _document;
        private readonly Dictionary<BuiltInCategory, Category> _categories = new Dictionary<BuiltInCategory, Category>();
        private int _nextSubcategoryId = -900000;

        internal Categories(Document document) { _document = document; }

        public Category get_Item(BuiltInCategory category)
        {
            if (!_categories.TryGetValue(category, out var result))
                _categories[category] = result = new Category(category);
            return result;
        }

        [System.Runtime.CompilerServices.IndexerName("ItemByCategory")]
        public Category this[BuiltInCategory category] => get_Item(category);

        /// <summary>A new subcategory with its projection graphics style; the name must be new.</summary>
        public Category NewSubcategory(Category parentCategory, string name)
        {
            if (parentCategory.SubCategories.Contains(name))
                throw new System.ArgumentException("The name is already in use for a subcategory.");
            var sub = new Category(parentCategory, name, new ElementId(_nextSubcategoryId--));
            sub.SetGraphicsStyle(new GraphicsStyle(_document, sub));
            parentCategory.SubCategories.Insert(name, sub);
            return sub;
        }
    }
}
