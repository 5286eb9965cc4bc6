/*
 * Stores a FloorSupportInfo on a Revit element through extensible storage. One schema under a
 * fixed GUID holds a string-to-string map field, and the object is XML-serialized into that map
 * under the key FieldName. SaveInfo builds the schema if Lookup finds none and reuses any entity
 * already on the element; the read methods only look the schema up, so they give null or false
 * while it does not exist. Every public method swallows exceptions, so a failure shows only as
 * null, false or no change.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using AlvoNo.Utilities.SerializationUtils;
using System.Collections.Generic;

namespace AlvoNo.FloorPanelLayout.Split.SupportSplit.Persistance.Schemas
{
	public static class PersistanceSchema 
	{
		static Guid _schemaGuid = new Guid("F257656E-3D8D-4AF3-9A3F-810C4CEA7D98");

		static string _schemaName = "Tools4Revit_FloorSupportInfo";

		static string _documentation = "Schema for floor support information.";

		static string _fieldName = "FloorSupportInfo";

		public static string FieldName => _fieldName;


		/// <summary>
		/// Public read and write access lets other add-ins read or change the entity;
		/// GetOrCreateSchema calls this only after Lookup returns null.
		/// </summary>
		static Schema CreateSchema()
		{
			SchemaBuilder schemaBuilder = new SchemaBuilder(_schemaGuid);

			schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
			schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);

			schemaBuilder.SetVendorId("NORSATIA");
			schemaBuilder.SetSchemaName(_schemaName);

			if (_documentation != null) schemaBuilder.SetDocumentation(_documentation);

			// The field name also serves as the single key used inside the map.
			schemaBuilder.AddMapField(
				_fieldName,
				typeof(string),
				typeof(string))
				.SetDocumentation(_documentation);

			Schema ms = schemaBuilder.Finish();

			return ms;
		}

		/// <summary>
		/// Returns null both when no schema with this GUID exists and when Lookup throws.
		/// </summary>
		public static Schema GetSchema()
		{
			try
			{
				return Schema.Lookup(_schemaGuid);
			}
			catch (Exception e)
			{
				return null;
			}
		}

		public static Schema GetOrCreateSchema()
		{
			try
			{
				// build the schema storage for this add-in 
				Schema schema = Schema.Lookup(_schemaGuid);
				if (schema is null)
				{
					schema = CreateSchema();
				}

				return schema;

			}
			catch (System.Exception e)
			{
			}

			return null;
		}

		/// <summary>
		/// Removes this schema's entity from the element; it changes the document, so it needs an
		/// open transaction, and any failure is ignored.
		/// </summary>
		public static void DeleteAllFrom(Element element)
		{
			try
			{
				var schema = GetSchema();
				if (schema != null)
				{
					element.DeleteEntity(schema);
				}
			}
			catch
			{
			}
		}

		public static bool HasInfo(Element element)
		{
			try
			{
				if (element != null)
				{
					var schema = GetSchema();
					if (schema != null)
					{
						Entity entity = element.GetEntity(schema);
						if (entity != null && entity.IsValid()) return true;
					}
				}
			}
			catch
			{
			}

			return false;
		}

		public static void SaveInfo(Element element, FloorSupportInfo info)
		{
			try
			{
				var schema = GetOrCreateSchema();

				if (schema != null)
				{
					Entity entity = new Entity(schema);

					// GetEntity gives an invalid entity rather than null when none is attached,
					// hence the IsValid test.
					var existingEntity = element.GetEntity(schema);

					IDictionary<string, string> map = new Dictionary<string, string>();

					var field = schema.GetField(FieldName);

					if (existingEntity.IsValid())
					{
						entity = existingEntity;

						// Reuses the stored map so any other keys in it survive; only the
						// FieldName entry is replaced.
						map = entity.Get<IDictionary<string, string>>(field);
					}

					if (map.ContainsKey(FieldName))
					{
						map[FieldName] = Serializer.SerializeXml(info);
					}
					else
					{
						map.Add(FieldName, Serializer.SerializeXml(info));
					}

					entity.Set(field, map);

					// Without SetEntity the element keeps its old data; outside a transaction this
					// throws and the save is silently lost.
					element.SetEntity(entity);

				}
			}
			catch
			{
			}
		}

		public static FloorSupportInfo GetInfoFromElement(Element element)
		{
			FloorSupportInfo result = null;

			try
			{
				if (element != null)
				{
					var schema = GetSchema();

					if (schema != null)
					{
						Entity existingEntity = element.GetEntity(schema);

						if (existingEntity != null && existingEntity.IsValid())
						{
							// Reads by field name; a missing FieldName key throws inside the inner
							// try, leaving result null.
							var map = existingEntity.Get<IDictionary<string, string>>(FieldName);

							try
							{
								// A deserialization failure is swallowed too, so unreadable XML
								// reads as no stored info.
								result = Serializer.DeserializeXml(map[FieldName], typeof(FloorSupportInfo), true) as FloorSupportInfo;
							}
							catch
							{
							}
						}
					}
				}
			}
			catch
			{
			}

			return result;
		}

		/// <summary>
		/// Never returns null: with nothing stored it returns a fresh object with an empty
		/// EdgeInfos list, which ExsitingEdgeSupportGuids needs, while InnerSupports already
		/// defaults to empty.
		/// </summary>
		public static FloorSupportInfo GetOrInitFromElement(Element e)
		{
			var info = GetInfoFromElement(e);
			if (info is null)
			{
				info = new FloorSupportInfo()
				{
					EdgeInfos = new List<EdgeInfo>()
				};
			}

			return info;
		}
	}
}
