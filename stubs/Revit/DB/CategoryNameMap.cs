// Stand-in for Revit's Autodesk.Revit.DB.CategoryNameMap: subcategories by name.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class CategoryNameMap : IEnumerable<Category>
    {
        private readonly Dictionary<string, Category> _map = new Dictionary<string, Category>();

        public bool Contains(string name) => _map.ContainsKey(name);
        public Category get_Item(string name) => _map.TryGetValue(name, out var c) ? c : null;
        public bool Insert(string name, Category category) { _map[name] = category; return true; }

        public IEnumerator<Category> GetEnumerator() => _map.Values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
