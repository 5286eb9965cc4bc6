// Stand-in for Revit's Autodesk.Revit.DB.ExtensibleStorage.SchemaBuilder: builds and registers a schema.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class SchemaBuilder
    {
        private readonly Schema _schema;
        private readonly List<Field> _fields = new List<Field>();

        public SchemaBuilder(Guid guid) { _schema = new Schema(guid); }

        public SchemaBuilder SetReadAccessLevel(AccessLevel level) => this;
        public SchemaBuilder SetWriteAccessLevel(AccessLevel level) => this;
        public SchemaBuilder SetVendorId(string vendorId) => this;
        public SchemaBuilder SetSchemaName(string name) { _schema.SchemaName = name; return this; }
        public SchemaBuilder SetDocumentation(string documentation) => this;

        public FieldBuilder AddSimpleField(string name, Type type) => Add(new Field(name, type, null, false));
        public FieldBuilder AddArrayField(string name, Type type) => Add(new Field(name, type, null, true));
        public FieldBuilder AddMapField(string name, Type keyType, Type valueType) => Add(new Field(name, valueType, keyType, false));

        public Schema Finish()
        {
            _schema.SetFields(_fields);
            Schema.Register(_schema);
            return _schema;
        }

        private FieldBuilder Add(Field field)
        {
            _fields.Add(field);
            return new FieldBuilder(field);
        }
    }
}
