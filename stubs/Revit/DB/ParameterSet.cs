// Stand-in for Revit's Autodesk.Revit.DB.ParameterSet: the parameters of an element.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ParameterSet : List<Parameter>
    {
        public ParameterSet(IEnumerable<Parameter> parameters) : base(parameters) { }
        public int Size => Count;
    }
}
