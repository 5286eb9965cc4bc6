// Stand-in for Revit's Autodesk.Revit.DB.Definition: a parameter's name (and built-in id, if any) and
// the spec of its value. Revit's base of InternalDefinition and ExternalDefinition.
namespace Autodesk.Revit.DB
{
    public class Definition
    {
        public Definition(string name, BuiltInParameter builtInParameter = BuiltInParameter.INVALID)
        {
            Name = name;
            BuiltInParameter = builtInParameter;
        }

        public string Name { get; }
        public BuiltInParameter BuiltInParameter { get; }

        /// <summary>The spec of the parameter's value (empty when not known).</summary>
        public ForgeTypeId GetDataType() => DataType ?? new ForgeTypeId();

        internal ForgeTypeId DataType { get; set; }
    }
}
