// Stand-in for Revit's Autodesk.Revit.DB.ExtensibleStorage.Schema: a registered layout of data that
// elements can carry; registered schemas live for the session, as in Revit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> Registered = new Dictionary<Guid, Schema>();
        private List<Field> _fields = new List<Field>();

        internal Schema(Guid guid) { GUID = guid; }

        public Guid GUID { get; }
        public string SchemaName { get; internal set; }

        public static Schema Lookup(Guid guid)
        {
            lock (Registered)
                return Registered.TryGetValue(guid, out var schema) ? schema : null;
        }

        public static IList<Schema> ListSchemas()
        {
            lock (Registered)
                return Registered.Values.ToList();
        }

        public Field GetField(string name) => _fields.FirstOrDefault(f => f.FieldName == name);

        internal void SetFields(IEnumerable<Field> fields) => _fields = fields.ToList();

        internal static void Register(Schema schema)
        {
            lock (Registered)
            {
                if (Registered.ContainsKey(schema.GUID))
                    throw new InvalidOperationException("A schema with this GUID is already registered.");
                Registered[schema.GUID] = schema;
            }
        }
    }
}
