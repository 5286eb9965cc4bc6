using System;
using System.Collections.Generic;
using AlvoNo.Utilities.SerializationUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace AlvoNo.SplitExtentions.Persistance.Schemas
{
    /// <summary>
    /// Data kept on elements in extensible storage: a schema with one map field whose entry under
    /// the field's name holds the data as XML.
    /// </summary>
    public abstract class PersistanceSchemaBase
    {
        public Guid SchemaGuid { get; set; }

        public string SchemaName { get; set; }

        public string Documentation { get; set; }

        public string FieldName { get; set; }

        protected Schema GetOrCreateSchema()
        {
            var schema = Schema.Lookup(SchemaGuid);
            if (schema != null)
            {
                return schema;
            }
            var builder = new SchemaBuilder(SchemaGuid);
            builder.SetReadAccessLevel(AccessLevel.Public);
            builder.SetWriteAccessLevel(AccessLevel.Public);
            builder.SetVendorId("NORSATIA");
            builder.SetSchemaName(SchemaName);
            if (Documentation != null)
            {
                builder.SetDocumentation(Documentation);
            }
            builder.AddMapField(FieldName, typeof(string), typeof(string)).SetDocumentation(Documentation);
            return builder.Finish();
        }

        protected void SaveXml(Element element, object data)
        {
            var schema = GetOrCreateSchema();
            var entity = new Entity(schema);
            var map = new Dictionary<string, string> { [FieldName] = Serializer.SerializeXml(data) };
            entity.Set<IDictionary<string, string>>(FieldName, map);
            element.SetEntity(entity);
        }

        protected T LoadXml<T>(Element element) where T : class
        {
            var schema = Schema.Lookup(SchemaGuid);
            if (schema == null || element == null)
            {
                return null;
            }
            var entity = element.GetEntity(schema);
            if (!entity.IsValid())
            {
                return null;
            }
            var map = entity.Get<IDictionary<string, string>>(FieldName);
            return map.TryGetValue(FieldName, out var xml) ? Serializer.DeserializeXml(xml, typeof(T), false) as T : null;
        }

        public bool HasInfo(Element element)
        {
            var schema = Schema.Lookup(SchemaGuid);
            return schema != null && element != null && element.GetEntity(schema).IsValid();
        }

        public void DeleteInfo(Element element)
        {
            var schema = Schema.Lookup(SchemaGuid);
            if (schema != null && element != null)
            {
                element.DeleteEntity(schema);
            }
        }
    }
}
