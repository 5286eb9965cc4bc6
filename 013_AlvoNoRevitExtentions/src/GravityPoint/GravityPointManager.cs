using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace AlvoNo.Revit.Extentions.GravityPoint;

/// <summary>
/// Marks the centre of mass of elements with a generic gravity-point family: one point per
/// element, or one point for all of them together.
/// </summary>
public class GravityPointManager
{
    private readonly UIApplication _uiApp;
    private readonly Document _document;
    private readonly string _title;
    private readonly bool _onePoint;
    private readonly string _libraryPath;
    private List<Element> _elements = new List<Element>();
    private readonly List<(XYZ Centre, double Volume, Element Element)> _masses = new List<(XYZ, double, Element)>();

    /// <summary>
    /// The categories whose elements get gravity points, and those the user may pick.
    /// </summary>
    public List<long> AllowedCategories = new List<long>();
    public BuiltInCategory[] AllowedSelectionCategories = new BuiltInCategory[0];

    public GravityPointManager(UIApplication uiApp, string title, bool onePoint, string libraryPath)
    {
        _uiApp = uiApp;
        _document = uiApp.ActiveUIDocument.Document;
        _title = title;
        _onePoint = onePoint;
        _libraryPath = libraryPath;
    }

    private string FamilyName => _document.DisplayUnitSystem == DisplayUnit.METRIC ? "M_Gravity_Center" : "I_Gravity_Center";

    private string FamilyPath => Path.Combine(_libraryPath ?? string.Empty, FamilyName + ".rfa");

    private FamilySymbol LoadedSymbol() =>
        new FilteredElementCollector(_document).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().FirstOrDefault(s => s.Family?.Name == FamilyName);

    /// <summary>
    /// Whether the gravity-point family is in the project or in the library; tells the user when not.
    /// </summary>
    public bool CheckIfAnyGenericFamilyIsAvailableForInsertionAsGravityPoint()
    {
        if (LoadedSymbol() != null || File.Exists(FamilyPath))
        {
            return true;
        }
        MessageBox.Show(FamilyPath, _title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
    }

    /// <summary>
    /// The selected elements of the allowed categories; without any, the user picks them.
    /// False when none were chosen.
    /// </summary>
    public bool RetrieveOrPromptToGetSelectedElements()
    {
        var selection = _uiApp.ActiveUIDocument.Selection;
        _elements = selection.GetElementIds().Select(id => _document.GetElement(id)).Where(Allowed).ToList();
        if (_elements.Count == 0)
        {
            try
            {
                _elements = selection.PickObjects(ObjectType.Element, new CategoryFilter(AllowedSelectionCategories), _title)
                    .Select(r => _document.GetElement(r)).Where(Allowed).ToList();
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                _elements = new List<Element>();
            }
        }
        return _elements.Count > 0;
    }

    private bool Allowed(Element element) => element?.Category != null && AllowedCategories.Contains(element.Category.Id.Value);

    /// <summary>
    /// Reads each chosen element's volume and centre of mass from its solids.
    /// </summary>
    public void FillAllDocumentsInformation()
    {
        _masses.Clear();
        foreach (Element element in _elements)
        {
            var geometry = element.get_Geometry(new Options());
            if (geometry == null)
            {
                continue;
            }
            foreach (Solid solid in geometry.OfType<Solid>())
            {
                if (Mass(solid, out XYZ centre, out double volume))
                {
                    _masses.Add((centre, volume, element));
                }
            }
        }
    }

    /// <summary>
    /// Places the gravity-point family at the centres of mass (each element's, or their common one).
    /// </summary>
    public Result InsertGravityPointsByMass()
    {
        if (_masses.Count == 0)
        {
            return Result.Cancelled;
        }
        FamilySymbol symbol = LoadedSymbol();
        if (symbol == null && !_document.LoadFamilySymbol(FamilyPath, FamilyName, out symbol))
        {
            return Result.Failed;
        }
        if (!symbol.IsActive)
        {
            symbol.Activate();
        }
        IEnumerable<(XYZ Centre, Element Host)> points = _onePoint
            ? new[] { (_masses.Aggregate(XYZ.Zero, (sum, m) => sum + m.Centre * m.Volume) / _masses.Sum(m => m.Volume), (Element)null) }
            : _masses.GroupBy(m => m.Element).Select(g => (g.Aggregate(XYZ.Zero, (sum, m) => sum + m.Centre * m.Volume) / g.Sum(m => m.Volume), g.Key));
        foreach (var point in points)
        {
            _document.Create.NewFamilyInstance(point.Centre, symbol, XYZ.BasisX, point.Host, StructuralType.NonStructural);
        }
        return Result.Succeeded;
    }

    /// <summary>
    /// Volume and centroid of a closed solid of planar faces: the sum over tetrahedra from the
    /// origin to each face's triangles.
    /// </summary>
    private static bool Mass(Solid solid, out XYZ centre, out double volume)
    {
        volume = 0;
        XYZ moment = XYZ.Zero;
        foreach (Face face in solid.Faces)
        {
            foreach (CurveLoop loop in face.GetEdgesAsCurveLoops())
            {
                var points = loop.Select(c => c.GetEndPoint(0)).ToList();
                for (int i = 1; i + 1 < points.Count; i++)
                {
                    double v = points[0].DotProduct(points[i].CrossProduct(points[i + 1])) / 6;
                    volume += v;
                    moment += (points[0] + points[i] + points[i + 1]) * (v / 4);
                }
            }
        }
        centre = System.Math.Abs(volume) < 1e-12 ? null : moment / volume;
        volume = System.Math.Abs(volume);
        return centre != null;
    }

    private class CategoryFilter : ISelectionFilter
    {
        private readonly BuiltInCategory[] _categories;

        public CategoryFilter(BuiltInCategory[] categories) { _categories = categories; }

        public bool AllowElement(Element element) => element?.Category != null && _categories.Contains(element.Category.BuiltInCategory);

        public bool AllowReference(Reference reference, XYZ position) => true;
    }
}
