// Stand-in for Revit's Autodesk.Revit.DB.Instance: the base of placed instances.
namespace Autodesk.Revit.DB
{
    public class Instance : Element
    {
        public Instance(Document document) : base(document) { }

        /// <summary>Where the instance is placed (identity unless a test sets it).</summary>
        public Transform Transform { get; } = Transform.Identity;

        public Transform GetTransform() => Transform;
    }
}
