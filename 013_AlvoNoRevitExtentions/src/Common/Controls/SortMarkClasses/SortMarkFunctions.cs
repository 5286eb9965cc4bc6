using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlvoNo.Revit.Extentions.Common.Controls.SortMarkClasses;

/// <summary>
/// Numbers elements of a category in order through a text parameter.
/// </summary>
public static class SortMarkFunctions
{
    /// <summary>
    /// Orders the elements (all of the category when none are given) by their location, top to
    /// bottom then left to right in plan, and writes 1, 2, 3, ... with the prefix into the
    /// parameter. The library, the three flags and the suffix text are the sort dialog's choices,
    /// which the plain sort does not offer.
    /// </summary>
    public static void Sort(UIApplication uiApp, Category category, ref string parameterName, ref List<Element> elements, ref List<Element> sortedElements,
        string libraryLocation, string prefix, bool descending, bool instanceParameter, bool showDialog, string suffix)
    {
        Document document = uiApp.ActiveUIDocument.Document;
        List<Element> toSort = elements ?? new FilteredElementCollector(document).WhereElementIsNotElementType()
            .Where(e => e.Category != null && e.Category.Id == category.Id).ToList();
        sortedElements = toSort.OrderByDescending(e => Point(e).Y).ThenBy(e => Point(e).X).ToList();
        for (int i = 0; i < sortedElements.Count; i++)
        {
            Parameter parameter = sortedElements[i].LookupParameter(parameterName);
            if (parameter != null && !parameter.IsReadOnly && parameter.StorageType == StorageType.String)
            {
                parameter.Set(prefix + (i + 1) + suffix);
            }
        }
    }

    private static XYZ Point(Element element)
    {
        if (element.Location is LocationPoint point)
        {
            return point.Point;
        }
        if (element.Location is LocationCurve curve)
        {
            return curve.Curve.Evaluate(0.5, true);
        }
        return XYZ.Zero;
    }
}
