// Stand-in for Revit's Autodesk.Revit.DB.ForgeTypeId: an identifier of a unit, spec or parameter group.
namespace Autodesk.Revit.DB
{
    public class ForgeTypeId
    {
        public ForgeTypeId() : this("") { }
        public ForgeTypeId(string typeId) { TypeId = typeId; }

        public string TypeId { get; }

        public override bool Equals(object obj) => obj is ForgeTypeId f && f.TypeId == TypeId;
        public override int GetHashCode() => TypeId.GetHashCode();
        public override string ToString() => TypeId;

        public static bool operator ==(ForgeTypeId a, ForgeTypeId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ForgeTypeId a, ForgeTypeId b) => !(a == b);
    }
}
