using System.Linq;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.Extentions.Common.Controls.SortMarkClasses;

/// <summary>
/// Finds the text instance parameter that sort marks are written to.
/// </summary>
public static class InstaceTextParametersGetter
{
    /// <summary>
    /// The preferred parameter when the category's elements have it as writable text, else the
    /// first writable text parameter they have; null when they have none.
    /// </summary>
    public static string GetTextParameter(Document document, Category category, string preferredName)
    {
        var elements = new FilteredElementCollector(document).WhereElementIsNotElementType()
            .Where(e => e.Category != null && e.Category.Id == category.Id).ToList();
        var names = elements.SelectMany(e => e.GetOrderedParameters())
            .Where(p => p.StorageType == StorageType.String && !p.IsReadOnly).Select(p => p.Definition.Name).Distinct().ToList();
        return names.Contains(preferredName) ? preferredName : names.FirstOrDefault();
    }

    /// <summary>
    /// The name of a shared parameter the category's elements carry: the preferred name when they
    /// have it, else the first one found; the default name when they have none.
    /// </summary>
    public static string GetParameterOnlyShared(Document document, Category category, string preferredName, ForgeTypeId parameterType, string defaultName, bool instanceOnly, string caption)
    {
        var names = new FilteredElementCollector(document).OfCategory(category.BuiltInCategory)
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
