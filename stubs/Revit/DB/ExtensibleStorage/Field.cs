// Stand-in for Revit's Autodesk.Revit.DB.ExtensibleStorage.Field: a named field of a schema.
using System;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Field
    {
        internal Field(Schema schema, string name, Type valueType, Type keyType, bool isArray)
        {
            Schema = schema;
            FieldName = name;
            ValueType = valueType;
            KeyType = keyType;
            ContainerType = keyType != null ? ContainerType.Map : isArray ? ContainerType.Array : ContainerType.Simple;
        }

        public Schema Schema { get; }
        public string FieldName { get; }
        public Type ValueType { get; }
        public Type KeyType { get; }
        public ContainerType ContainerType { get; }
        public string Documentation { get; internal set; }
    }
}
