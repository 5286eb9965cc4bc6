// Stand-in for Revit's Autodesk.Revit.DB.WallType: a wall's type, its kind, total width (feet) and layers.
namespace Autodesk.Revit.DB
{
    public class WallType : ElementType
    {
        public WallType(Document document, WallKind kind) : base(document) { Kind = kind; }

        public WallType(Document document, WallKind kind, double width) : this(document, kind) { Width = width; }

        /// <summary>A type of the given layers (its width is theirs).</summary>
        public WallType(Document document, WallKind kind, CompoundStructure structure) : this(document, kind, structure.GetWidth()) { _structure = structure; }

        private readonly CompoundStructure _structure;

        public WallKind Kind { get; }
        public double Width { get; set; }

        public CompoundStructure GetCompoundStructure() => Kind == WallKind.Curtain ? null : _structure ?? new CompoundStructure(new[] { new CompoundStructureLayer(Width) });
    }
}
