// Stand-in for Revit's Autodesk.Revit.DB.ExternalDefinitionCreationOptions: the name, spec and
// visibility of a shared parameter to add to a shared parameter file.
namespace Autodesk.Revit.DB
{
    public class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ForgeTypeId dataType)
        {
            Name = name;
            DataType = dataType;
        }

        public string Name { get; set; }
        public bool Visible { get; set; } = true;

        internal ForgeTypeId DataType { get; }
    }
}
