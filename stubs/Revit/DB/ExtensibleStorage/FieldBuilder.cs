// Stand-in for Revit's Autodesk.Revit.DB.ExtensibleStorage.FieldBuilder: a field being added to a schema.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class FieldBuilder
    {
        internal FieldBuilder(Field field) { Field = field; }

        internal Field Field { get; }
        internal string Documentation { get; private set; }

        public FieldBuilder SetDocumentation(string documentation)
        {
            Documentation = documentation;
            return this;
        }
    }
}
