using Autodesk.Revit.DB;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// A concrete cantilever along an edge line of a slab, reaching out by the offset (feet).
    /// </summary>
    public class ConcreteCantilever
    {
        public Curve Line { get; set; }

        public double Offset { get; set; }
    }
}
