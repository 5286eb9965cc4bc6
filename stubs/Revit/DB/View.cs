// Stand-in for Revit's Autodesk.Revit.DB.View: a view of the model with its type and level.
namespace Autodesk.Revit.DB
{
    public class View : Element
    {
        public View(Document document, ViewType viewType, Level level = null) : base(document)
        {
            ViewType = viewType;
            GenLevel = level;
        }

        public View(Document document) : this(document, ViewType.Undefined) { }

        public ViewType ViewType { get; }
        public Level GenLevel { get; set; }
        public bool IsTemplate { get; }

        // Nothing in the stand-in hides or isolates elements yet, so a view leaves None only when
        // the host does so.
        private TemporaryViewMode _temporaryMode = TemporaryViewMode.None;

        public bool IsInTemporaryViewMode(TemporaryViewMode mode) => _temporaryMode == mode;

        public void DisableTemporaryViewMode(TemporaryViewMode mode)
        {
            if (_temporaryMode == mode)
                _temporaryMode = TemporaryViewMode.None;
        }

        private readonly System.Collections.Generic.HashSet<ElementId> _hiddenCategories = new System.Collections.Generic.HashSet<ElementId>();

        public void SetCategoryHidden(ElementId categoryId, bool hide)
        {
            if (hide) _hiddenCategories.Add(categoryId); else _hiddenCategories.Remove(categoryId);
        }
    }
}
