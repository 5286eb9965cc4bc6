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
        public bool IsTemplate { get; set; }
        public int Scale { get; set; } = 100;
    }
}
