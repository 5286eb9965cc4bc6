// Stand-in for Revit's Autodesk.Revit.DB.ExtensibleStorage.Entity: the values of one schema's fields
// that an element carries. An entity read from an element is a copy; SetEntity stores it back.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Entity
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Entity() { }

        public Entity(Schema schema) { Schema = schema; }

        public Entity(Guid guid) { Schema = Schema.Lookup(guid); }

        internal Entity(Entity other)
        {
            Schema = other.Schema;
            foreach (var pair in other._values)
                _values[pair.Key] = pair.Value;
        }

        public Schema Schema { get; }
        public Guid SchemaGUID => Schema?.GUID ?? Guid.Empty;

        public bool IsValid() => Schema != null;

        public T Get<T>(Field field) => Get<T>(field.FieldName);

        public T Get<T>(string fieldName)
        {
            if (Schema?.GetField(fieldName) == null)
                throw new ArgumentException("The schema has no field " + fieldName + ".");
            return _values.TryGetValue(fieldName, out var value) ? (T)value : default;
        }

        public void Set<T>(Field field, T value) => Set(field.FieldName, value);

        public void Set<T>(string fieldName, T value)
        {
            if (Schema?.GetField(fieldName) == null)
                throw new ArgumentException("The schema has no field " + fieldName + ".");
            _values[fieldName] = value;
        }
    }
}
