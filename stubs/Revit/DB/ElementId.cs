// Stand-in for Revit's Autodesk.Revit.DB.ElementId: an integer id of an element in a stand-in Document.
namespace Autodesk.Revit.DB
{
    public class ElementId : System.IEquatable<ElementId>, System.IComparable<ElementId>
    {
        public static ElementId InvalidElementId => new ElementId(-1);

        public ElementId(int id) { IntegerValue = id; }
        public ElementId(long id) { IntegerValue = (int)id; }
        public ElementId(BuiltInCategory category) { IntegerValue = (int)category; }

        public int IntegerValue { get; }
        public long Value => IntegerValue;

        public bool Equals(ElementId other) => other is not null && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => IntegerValue;
        public int CompareTo(ElementId other) => IntegerValue.CompareTo(other?.IntegerValue ?? int.MinValue);
        public override string ToString() => IntegerValue.ToString();

        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
    }
}
