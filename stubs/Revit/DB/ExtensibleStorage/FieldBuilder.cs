// Stand-in for Revit's Autodesk.Revit.DB.ExtensibleStorage.FieldBuilder: describes a field while its schema is built.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class FieldBuilder
    {
        internal FieldBuilder(Field field) { Field = field; }

        internal Field Field { get; }

        public FieldBuilder SetDocumentation(string documentation)
        {
            Field.Documentation = documentation;
            return this;
        }
    }
}
