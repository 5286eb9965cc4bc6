// Stand-in for Revit's Autodesk.Revit.DB.ExtensibleStorage.Schema: a registered layout of named
// fields that elements can carry data in. Schemas live for the session, as in Revit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> Registered = new Dictionary<Guid, Schema>();

        internal Schema(Guid guid, string schemaName, IList<Field> fields)
        {
            GUID = guid;
            SchemaName = schemaName;
            Fields = fields.ToList();
            foreach (var field in Fields)
                field.Schema = this;
        }

        public Guid GUID { get; }
        public string SchemaName { get; }
        public string Documentation { get; internal set; }
        internal List<Field> Fields { get; }

        public static Schema Lookup(Guid guid) => Registered.TryGetValue(guid, out var schema) ? schema : null;

        public static IList<Schema> ListSchemas() => Registered.Values.ToList();

        internal static Schema Register(Schema schema)
        {
            if (Registered.ContainsKey(schema.GUID))
                throw new InvalidOperationException("A schema with this GUID is already registered.");
            Registered[schema.GUID] = schema;
            return schema;
        }

        public Field GetField(string fieldName) => Fields.FirstOrDefault(f => f.FieldName == fieldName);

        public IList<Field> ListFields() => Fields.ToList();
    }
}
