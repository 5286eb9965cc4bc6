// Stand-in for Revit's Autodesk.Revit.DB.ExtensibleStorage.SchemaBuilder: describes a schema, then
// registers it for the session (Finish).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class SchemaBuilder
    {
        private readonly Guid _guid;
        private readonly List<FieldBuilder> _fields = new List<FieldBuilder>();
        private string _name;
        private string _documentation;

        public SchemaBuilder(Guid guid) { _guid = guid; }

        public SchemaBuilder SetSchemaName(string name) { _name = name; return this; }
        public SchemaBuilder SetDocumentation(string documentation) { _documentation = documentation; return this; }
        public SchemaBuilder SetReadAccessLevel(AccessLevel level) => this;
        public SchemaBuilder SetWriteAccessLevel(AccessLevel level) => this;
        public SchemaBuilder SetVendorId(string vendorId) => this;

        public FieldBuilder AddSimpleField(string fieldName, Type fieldType) => Add(new Field(fieldName, fieldType));

        public FieldBuilder AddMapField(string fieldName, Type keyType, Type valueType) =>
            Add(new Field(fieldName, typeof(IDictionary<,>).MakeGenericType(keyType, valueType)));

        private FieldBuilder Add(Field field)
        {
            var builder = new FieldBuilder(field);
            _fields.Add(builder);
            return builder;
        }

        public Schema Finish() =>
            Schema.Register(new Schema(_guid, _name, _fields.Select(f => f.Field).ToList()) { Documentation = _documentation });
    }
}
