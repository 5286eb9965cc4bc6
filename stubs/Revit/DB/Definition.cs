// Stand-in for Revit's Autodesk.Revit.DB.Definition: a parameter's name (and built-in id, if any).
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
    }
}
