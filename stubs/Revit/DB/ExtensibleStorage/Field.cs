// Stand-in for Revit's Autodesk.Revit.DB.ExtensibleStorage.Field: a named field of a schema.
using System;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Field
    {
        internal Field(string name, Type valueType, Type keyType, bool isArray)
        {
            FieldName = name;
            ValueType = valueType;
            KeyType = keyType;
            ContainerType = keyType != null ? ContainerType.Map : isArray ? ContainerType.Array : ContainerType.Simple;
        }

        public string FieldName { get; }
        public Type ValueType { get; }
        public Type KeyType { get; }
        public ContainerType ContainerType { get; }
        public string Documentation { get; internal set; }
    }
}
