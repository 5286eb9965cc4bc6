// Stand-in for Revit's Autodesk.Revit.DB.ExtensibleStorage.Entity: the values of one schema's fields
// on an element. Reading a map gives a copy, as in Revit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Entity
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>An invalid entity: what an element without data of a schema gives.</summary>
        public Entity() { }

        public Entity(Schema schema) { Schema = schema; }

        public Schema Schema { get; }

        public bool IsValid() => Schema != null;

        public T Get<T>(Field field) => Get<T>(field.FieldName);

        public T Get<T>(string fieldName)
        {
            var field = Schema?.GetField(fieldName) ?? throw new ArgumentException("No field " + fieldName + " in the schema.");
            if (_values.TryGetValue(fieldName, out var value))
                return (T)CopyOf(value);
            if (field.ContainerType == ContainerType.Map)
                return (T)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(field.KeyType, field.ValueType));
            if (field.ContainerType == ContainerType.Array)
                return (T)Activator.CreateInstance(typeof(List<>).MakeGenericType(field.ValueType));
            return default;
        }

        public void Set<T>(Field field, T value) => Set(field.FieldName, value);

        public void Set<T>(string fieldName, T value)
        {
            if (Schema?.GetField(fieldName) == null)
                throw new ArgumentException("No field " + fieldName + " in the schema.");
            _values[fieldName] = CopyOf(value);
        }

        internal Entity Copy()
        {
            var copy = new Entity(Schema);
            foreach (var pair in _values)
                copy._values[pair.Key] = CopyOf(pair.Value);
            return copy;
        }

        private static object CopyOf(object value)
        {
            if (value is System.Collections.IDictionary map)
            {
                var copy = (System.Collections.IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(map.GetType().GetGenericArguments()));
                foreach (System.Collections.DictionaryEntry e in map)
                    copy[e.Key] = e.Value;
                return copy;
            }
            if (value is System.Collections.IList list && value.GetType().IsGenericType)
                return Activator.CreateInstance(typeof(List<>).MakeGenericType(value.GetType().GetGenericArguments()), list);
            return value;
        }
    }
}
