// Stand-in for Revit's Autodesk.Revit.DB.Document: an in-memory model holding elements by id.
// Changes made while transactions are open are logged, so a rollback undoes them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        private readonly Dictionary<int, Element> _elements = new Dictionary<int, Element>();
        private readonly List<Action> _undo = new List<Action>();
        private readonly Stack<int> _marks = new Stack<int>();
        private int _nextId = 100000;

        public string Title { get; } = "Project1";
        public string PathName { get; } = "";
        public bool IsFamilyDocument { get; }
        public View ActiveView { get; set; }

        internal void Add(Element element)
        {
            element.Id = new ElementId(_nextId++);
            _elements[element.Id.IntegerValue] = element;
            RecordUndo(() => _elements.Remove(element.Id.IntegerValue));
        }

        public Element GetElement(ElementId id) =>
            id != null && _elements.TryGetValue(id.IntegerValue, out var e) ? e : null;

        public Element GetElement(string uniqueId) => _elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId);

        public Element GetElement(Reference reference) => reference == null ? null : GetElement(reference.ElementId);

        public ICollection<ElementId> Delete(ElementId id)
        {
            var deleted = new List<ElementId>();
            if (id != null && _elements.TryGetValue(id.IntegerValue, out var element))
            {
                _elements.Remove(id.IntegerValue);
                RecordUndo(() => _elements[id.IntegerValue] = element);
                deleted.Add(id);
            }
            return deleted;
        }

        public ICollection<ElementId> Delete(ICollection<ElementId> ids) => ids.ToList().SelectMany(Delete).ToList();

        public void Regenerate() { }

        internal IEnumerable<Element> Elements => _elements.Values;

        // Undo log: a transaction marks where it began; rollback undoes back to the mark.
        internal void RecordUndo(Action undo)
        {
            if (_marks.Count > 0)
                _undo.Add(undo);
        }

        internal void BeginMark() => _marks.Push(_undo.Count);

        internal void EndMark(bool rollBack)
        {
            int mark = _marks.Pop();
            if (rollBack)
            {
                for (int i = _undo.Count - 1; i >= mark; i--)
                    _undo[i]();
            }
            if (rollBack || _marks.Count == 0)
                _undo.RemoveRange(mark, _undo.Count - mark);
        }


        private Settings _settings;

        public Settings Settings => _settings ?? (_settings = new Settings(this));
        public Autodesk.Revit.ApplicationServices.Application Application { get; set; } = new Autodesk.Revit.ApplicationServices.Application();

        /// <summary>The document's one selection, shared by every UIDocument opened on it (as in Revit).</summary>
        internal Autodesk.Revit.UI.Selection.Selection UiSelection { get; set; }

        /// <summary>
        /// Loads a family file: the stand-in makes a family named as the file with one type of that
        /// name, described by the plain placeholder file's lines (see Family.ReadPlaceholder). A
        /// missing file loads nothing.
        /// </summary>
        public bool LoadFamily(string filename, out Family family)
        {
            family = null;
            if (!System.IO.File.Exists(filename))
                return false;
            var name = System.IO.Path.GetFileNameWithoutExtension(filename);
            family = new FilteredElementCollector(this).OfClass(typeof(Family)).Cast<Family>().FirstOrDefault(f => f.Name == name);
            if (family != null)
                return true;
            family = new Family(this, name);
            family.ReadPlaceholder(System.IO.File.ReadAllLines(filename));
            if (!family.GetFamilySymbolIds().Any())
                family.AddSymbol(name);
            return true;
        }

        public bool LoadFamilySymbol(string filename, string name, out FamilySymbol symbol)
        {
            symbol = null;
            if (!LoadFamily(filename, out var family))
                return false;
            symbol = family.GetFamilySymbolIds().Select(GetElement).OfType<FamilySymbol>().FirstOrDefault(s => s.Name == name);
            return symbol != null;
        }
        private Creation.Document _create;

        /// <summary>Factory of new elements (rooms, spaces, area boundary lines).</summary>
        public Creation.Document Create => _create ??= new Creation.Document(this);

        public DisplayUnit DisplayUnitSystem { get; } = DisplayUnit.METRIC;


        /// <summary>The document's phases in the order they were created.</summary>
        public PhaseArray Phases => new PhaseArray(_elements.Values.OfType<Phase>());

        /// <summary>
        /// The closed planar loops (in plan, per level) that bound rooms and spaces: what walls and
        /// separation lines are in Revit. A test adds them; a new room or space takes the loop
        /// around its point.
        /// </summary>
        public List<KeyValuePair<ElementId, IList<Curve>>> BoundaryRegions { get; } = new List<KeyValuePair<ElementId, IList<Curve>>>();

        public Architecture.Room GetRoomAtPoint(XYZ point) => GetRoomAtPoint(point, null);

        public Architecture.Room GetRoomAtPoint(XYZ point, Phase phase) =>
            _elements.Values.OfType<Architecture.Room>().FirstOrDefault(r => (phase == null || r.PhaseId == phase.Id) && r.IsPointInRoom(point));

        public Mechanical.Space GetSpaceAtPoint(XYZ point) => GetSpaceAtPoint(point, null);

        public Mechanical.Space GetSpaceAtPoint(XYZ point, Phase phase) =>
            _elements.Values.OfType<Mechanical.Space>().FirstOrDefault(s => (phase == null || s.PhaseId == phase.Id) && s.IsPointInSpace(point));

        /// <summary>Where room, space and area boundaries are taken (area and volume settings).</summary>
        public SpatialElementBoundaryLocation SpatialElementBoundaryLocation { get; set; } = SpatialElementBoundaryLocation.Finish;

        /// <summary>
        /// Loads the type from a family file; a family of that name already in the project is
        /// loaded again only when the options say so.
        /// </summary>
        public bool LoadFamilySymbol(string filename, string name, IFamilyLoadOptions options, out FamilySymbol symbol)
        {
            symbol = null;
            var familyName = System.IO.Path.GetFileNameWithoutExtension(filename);
            bool loaded = new FilteredElementCollector(this).OfClass(typeof(Family)).Cast<Family>().Any(f => f.Name == familyName);
            if (loaded && (options == null || !options.OnFamilyFound(false, out _)))
                return false;
            return LoadFamilySymbol(filename, name, out symbol);
        }

        private BindingMap _parameterBindings;

        /// <summary>The parameters bound to categories of the document (project and shared parameters).</summary>
        public BindingMap ParameterBindings => _parameterBindings ??= new BindingMap(this);

        /// <summary>The document's project information element (made when first asked for).</summary>
        public ProjectInfo ProjectInformation => _elements.Values.OfType<ProjectInfo>().FirstOrDefault() ?? new ProjectInfo(this);
    }
}
