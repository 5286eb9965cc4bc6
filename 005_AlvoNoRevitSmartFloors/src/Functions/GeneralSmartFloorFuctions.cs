using AlvoNo.Revit.SmartFloors.Common;
using AlvoNo.Utilities.SerializationUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlvoNo.Revit.SmartFloors.Functions
{
    /// <summary>
    /// Reads the smart floor information that the insertion stores on each floor it creates.
    /// </summary>
    public class GeneralSmartFloorFuctions
    {
        /// <summary>
        /// The schema the floors' information is stored in: the one registered under
        /// GlobalParameters.SchemaGuid, otherwise any registered schema of that name; null when no
        /// floor has been stored yet.
        /// </summary>
        public static Schema SchemaForFloors(Document document)
        {
            Schema schema = null;
            if (Guid.TryParse(GlobalParameters.SchemaGuid, out Guid guid))
            {
                schema = Schema.Lookup(guid);
            }
            return schema ?? Schema.ListSchemas().FirstOrDefault(s => s.SchemaName == GlobalParameters.SchemaName);
        }

        /// <summary>
        /// Every floor of the document that carries smart floor information, as stored; floors
        /// whose information does not read are left out.
        /// </summary>
        public static List<SmartFloor> GetExistingSmartFloors(Document document)
        {
            var smartFloors = new List<SmartFloor>();
            Schema schema = SchemaForFloors(document);
            if (schema == null)
            {
                return smartFloors;
            }
            Field field = schema.GetField(GlobalParameters.SchemaField);
            foreach (Floor floor in new FilteredElementCollector(document).OfClass(typeof(Floor)))
            {
                Entity entity = floor.GetEntity(schema);
                if (!entity.IsValid())
                {
                    continue;
                }
                string xml = entity.Get<string>(field);
                if (string.IsNullOrEmpty(xml))
                {
                    continue;
                }
                if (Serializer.DeserializeXml(xml, typeof(SmartFloor), false) is SmartFloor smartFloor)
                {
                    smartFloors.Add(smartFloor);
                }
            }
            return smartFloors;
        }
    }
}
