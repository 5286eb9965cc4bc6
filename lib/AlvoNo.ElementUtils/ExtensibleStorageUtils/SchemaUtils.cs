using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace AlvoNo.ElementUtils.ExtensibleStorageUtils
{
    public static class SchemaUtils
    {
        /// <summary>
        /// Stores the text in the element under the schema of the given GUID, registering the
        /// schema (one string field) the first time.
        /// </summary>
        public static void SetStringSchemaEntity(this Element element, string value, string schemaName, string schemaGuid, string fieldName)
        {
            Guid guid = new Guid(schemaGuid);
            Schema schema = Schema.Lookup(guid);
            if (schema == null)
            {
                SchemaBuilder builder = new SchemaBuilder(guid);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName(schemaName);
                builder.AddSimpleField(fieldName, typeof(string));
                schema = builder.Finish();
            }
            Entity entity = new Entity(schema);
            entity.Set(schema.GetField(fieldName), value);
            element.SetEntity(entity);
        }
    }
}
