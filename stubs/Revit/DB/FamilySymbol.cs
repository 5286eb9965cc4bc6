// Stand-in for Revit's Autodesk.Revit.DB.FamilySymbol: a loadable family's type.
namespace Autodesk.Revit.DB
{
    public class FamilySymbol : ElementType
    {
        public FamilySymbol(Document document) : base(document) { }

        public Family Family { get; set; }
        public string FamilyName => Family?.Name;

        public bool IsActive { get; private set; }
        public void Activate() => IsActive = true;

        /// <summary>A new type of the family by the name, with this type's parameters and their values.</summary>
        public ElementType Duplicate(string name)
        {
            var copy = new FamilySymbol(Document) { Name = name, Family = Family, Category = Category };
            foreach (Parameter p in Parameters)
            {
                object value = p.StorageType == StorageType.Double ? (object)p.AsDouble() : p.StorageType == StorageType.Integer ? p.AsInteger() : p.StorageType == StorageType.String ? p.AsString() : p.AsElementId();
                copy.AddParameter(p.Definition.Name, p.StorageType, value, p.Definition.BuiltInParameter, p.GUID, p.IsReadOnly);
            }
            return copy;
        }
    }
}
