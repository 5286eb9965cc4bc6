using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    public static class InstaceTextParametersGetter
    {
        /// <summary>
        /// The name of a shared parameter the category's elements carry: the preferred name when
        /// they have it, else the first one found; empty when they have none.
        /// </summary>
        public static string GetParameterOnlyShared(Document doc, Category category, string preferredName, ForgeTypeId parameterType, string defaultName, bool instanceOnly, string caption)
        {
            var names = new FilteredElementCollector(doc).OfCategory(category.BuiltInCategory)
                .SelectMany(e => e.GetOrderedParameters())
                .Where(p => p.IsShared)
                .Select(p => p.Definition.Name)
                .Distinct()
                .ToList();
            if (!string.IsNullOrEmpty(preferredName) && names.Contains(preferredName))
            {
                return preferredName;
            }
            return names.FirstOrDefault() ?? defaultName ?? string.Empty;
        }
    }
}
