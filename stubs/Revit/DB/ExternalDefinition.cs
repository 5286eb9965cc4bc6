// Stand-in for Revit's Autodesk.Revit.DB.ExternalDefinition: a shared parameter's definition as a
// shared parameter file lists it (name, GUID, spec).
using System;

namespace Autodesk.Revit.DB
{
    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition(string name, Guid guid, ForgeTypeId dataType, bool visible)
            : base(name)
        {
            GUID = guid;
            DataType = dataType;
            Visible = visible;
        }

        public Guid GUID { get; }
        public bool Visible { get; }
    }
}
