// Stand-in for Revit's Autodesk.Revit.DB.CategorySet: a set of categories.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class CategorySet : HashSet<Category>
    {
        public bool Insert(Category category) => Add(category);
    }
}
