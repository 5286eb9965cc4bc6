/*
 * Stores a room–floor pairing record on Revit elements through extensible storage, and reads it
 * back. The record holds both ids and unique ids, the room's area and perimeter, and a rule
 * parameter set. It is serialized to XML and kept under the key "SmartFloorsInfo" in a
 * string-to-string map field of one schema identified by a fixed GUID. Writing creates the schema
 * on first use, while reading only looks it up. The cross-check methods treat a pairing as valid
 * only when the record on the other element points back. CheckForDifference compares the stored
 * area and perimeter with current values.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using AlvoNo.ElementExtentions;
using AlvoNo.ElementUtils;
using AlvoNo.Utilities;
using SerializationUtils = AlvoNo.Utilities.SerializationUtils;
using AlvoNo.Utilities.Extensions;
using AlvoNo.Revit.Extentions.Utilities;
using AlvoNo.Revit.RAS.Classes.Area;
using System;
using System.Collections.Generic;

namespace AlvoNo.Revit.SmartFloors.Persistance
{
    public class SmartFloorsInsertionData
    {
        /// <summary>
        /// -1 marks an id that was never assigned, as in a record made by the parameterless
        /// constructor.
        /// </summary>
        public long RoomId = -1;
        public string RoomGuid;
        public long FloorId = -1;
        public string FloorGuid;
        public double RoomArea;
        public double RoomPerimeter;
        public RuleParameterSet? ParameterSet;
        /// <summary>
        /// Version is serialized along with the other fields.
        /// </summary>
        public int Version = 1;

        public SmartFloorsInsertionData() { }

        public SmartFloorsInsertionData(long roomId, string roomGuid, long floorId, string floorGuid,
            double roomArea, double roomPerimeter, RuleParameterSet? parameterSet)
        {
            RoomId = roomId;
            RoomGuid = roomGuid;
            FloorId = floorId;
            FloorGuid = floorGuid;
            RoomArea = roomArea;
            RoomPerimeter = roomPerimeter;
            ParameterSet = parameterSet;
        }

        /// <summary>
        /// Both elements get an identical copy, so either one can find its partner. Writing
        /// modifies the elements, so it needs an open Revit transaction; otherwise the exception is
        /// caught and nothing is stored.
        /// </summary>
        public static void InitPersistanceForFloorAndRoom(Element floor, Element room, RuleParameterSet parameterSet)
        {
            var area = 0.0;
            var perimeter = 0.0;

            GetRoomAreaAndPerimeter(room, ref area, ref perimeter);

            var infoForPersistance = new SmartFloorsInsertionData(room.Id.IntOrLong(), room.UniqueId,
                floor.Id.IntOrLong(), floor.UniqueId, area, perimeter, parameterSet);

            //floor
            infoForPersistance.InitPersistance(floor);

            //room
            infoForPersistance.InitPersistance(room);
        }

        /// <summary>
        /// Writes only on the floor. The room is still read for its ids, area and perimeter.
        /// </summary>
        public static void InitPersistanceForFloor(Element floor, Element room, RuleParameterSet parameterSet)
        {
            var area = 0.0;
            var perimeter = 0.0;

            GetRoomAreaAndPerimeter(room, ref area, ref perimeter);

            var infoForPersistance = new SmartFloorsInsertionData(room.Id.IntOrLong(), room.UniqueId,
                floor.Id.IntOrLong(), floor.UniqueId, area, perimeter, parameterSet);

            //floor
            infoForPersistance.InitPersistance(floor);
        }

        /// <summary>
        /// The parameter order here is room first, then floor, unlike the two methods above.
        /// </summary>
        public static void InitPersistanceForRoom(Element room, Element floor, RuleParameterSet parameterSet)
        {
            var area = 0.0;
            var perimeter = 0.0;

            GetRoomAreaAndPerimeter(room, ref area, ref perimeter);

            var infoForPersistance = new SmartFloorsInsertionData(room.Id.IntOrLong(), room.UniqueId,
                floor.Id.IntOrLong(), floor.UniqueId, area, perimeter, parameterSet);

            //room
            infoForPersistance.InitPersistance(room);
        }

        /// <summary>
        /// The ref values keep whatever the caller passed when a parameter is missing or fails to
        /// read. Values are in Revit internal units. Each read has its own try, so a failed area
        /// read does not prevent the perimeter read.
        /// </summary>
        public static void GetRoomAreaAndPerimeter(Element room, ref double area, ref double perimeter)
        {
            try
            {
                // Get room area 
                var areaDB = ParameterUtilsAc.GetParameter(room, BuiltInParameter.ROOM_AREA);
                if (areaDB != null)
                {
                    area = areaDB.AsDouble();
                }
            }
            catch { }

            try
            {
                // Get room perimeter
                var perimeterDB = ParameterUtilsAc.GetParameter(room, BuiltInParameter.ROOM_PERIMETER);
                if (perimeterDB != null)
                {
                    perimeter = perimeterDB.AsDouble();
                }
            }
            catch { }
        }

        /// <summary>
        /// An existing entity and its map are reused, so keys other than "SmartFloorsInfo" survive.
        /// Only that key is added or overwritten.
        /// </summary>
        private void InitPersistance(Element element)
        {
            try
            {
                // Init schema
                Schema schema = SmartFloorsPersistance.GetOrCreateSchema();
                if (schema == null)
                    return;
                var entity = new Entity(schema);

                Entity vEntity = element.GetEntity(schema);
                IDictionary<string, string> mapData = new Dictionary<string, string>();
                var field = schema.GetField(SmartFloorsPersistance.Persistance_FieldName);
                // GetEntity returns an invalid entity when the element holds no data for this
                // schema. In that case a new empty map is written.
                if (vEntity.IsValid())
                {
                    entity = vEntity;
                    mapData = entity.Get<IDictionary<string, string>>(field);
                }

                // Serialize the information
                if (mapData.ContainsKey("SmartFloorsInfo"))
                {
                    mapData["SmartFloorsInfo"] = Serializer.SerializeXml(this)!;
                }
                else
                {
                    mapData.Add("SmartFloorsInfo", Serializer.SerializeXml(this)!);
                }

                entity.Set(field, mapData);

                element.SetEntity(entity);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns null in each of these cases: a null element, a schema not yet registered, no
        /// entity, a missing "SmartFloorsInfo" key (the inner catch), or XML that does not
        /// deserialize to this type.
        /// </summary>
        public static SmartFloorsInsertionData? GetInfoFromElement(Element element)
        {
            SmartFloorsInsertionData? data = null;
            try
            {
                if (element != null)
                {
                    // Uses GetSchema rather than GetOrCreateSchema, so reading never registers the
                    // schema.
                    var schema = SmartFloorsPersistance.GetSchema();
                    if (schema != null)
                    {
                        // Extract the information
                        var entity = element.GetEntity(schema);
                        if (entity != null && entity.IsValid())
                        {
                            var field = schema.GetField(SmartFloorsPersistance.Persistance_FieldName);
                            var mapData = entity.Get<IDictionary<string, string>>(field);

                            try
                            {
                                data = SerializationUtils.Serializer.DeserializeXml(mapData["SmartFloorsInfo"],
    typeof(SmartFloorsInsertionData), true) as SmartFloorsInsertionData;
                            }
                            catch { }
                        }

                    }
                }
            }
            catch
            {

            }
            return data;
        }

        /// <summary>
        /// True for any valid entity of this schema, even if its map lacks the "SmartFloorsInfo"
        /// key. A later GetInfoFromElement can therefore still return null.
        /// </summary>
        public static bool HasInfo(Element element)
        {
            try
            {
                if (element != null)
                {
                    var schema = SmartFloorsPersistance.GetSchema();
                    if (schema != null)
                    {
                        // Extract the information
                        var entity = element.GetEntity(schema);
                        if (entity != null && entity.IsValid())
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// The element is treated as the room side. Example: room 101's record has FloorId 205, and
        /// floor 205's record has RoomId 101, so the result is true. If floor 205 had been paired
        /// again with room 300, the result would be false.
        /// </summary>
        internal static bool ContainsFloor(Element element)
        {
            var containsFloor = false;
            try
            {
                if (HasInfo(element))
                {
                    var info = GetInfoFromElement(element);
                    if (info != null)
                    {
                        var floor = CollectorUtils.GetElement(element.Document, info.FloorId);

                        if (floor != null)
                        {
                            var infoFloor = GetInfoFromElement(floor);

                            if (infoFloor != null && element.Id.IntOrLong() == infoFloor.RoomId)
                            {
                                containsFloor = true;
                            }
                        }
                    }
                }
            }
            catch { }
            return containsFloor;
        }

        /// <summary>
        /// Here the element is the floor side. The room it names must still exist, have an area
        /// above 0.0001, and carry a record whose FloorId matches this floor. Only then are the
        /// room reference, department, name, number, area and perimeter copied into elementInfo.
        /// </summary>
        internal static void CollectRoomInfo(ElementInfoCS elementInfo)
        {
            try
            {
                var info = GetInfoFromElement(elementInfo.Element);
                if (info != null)
                {
                    if (CollectorUtils.GetElement(elementInfo.Element.Document, info.RoomId) is Autodesk.Revit.DB.Architecture.Room room)
                    {
                        // The small area threshold rejects rooms whose area reads as zero or near
                        // zero.
                        if (room.Area > 0.0001 && GetInfoFromElement(room) is SmartFloorsInsertionData infoRoom &&
                            infoRoom.FloorId == elementInfo.Element.Id.IntOrLong())
                        {
                            elementInfo.Room = room;

                            var parameter = ParameterUtilsAc.GetParameter(room, BuiltInParameter.ROOM_DEPARTMENT);

                            if (parameter != null)
                            {
                                elementInfo.Department = parameter.AsString();
                            }

                            parameter = ParameterUtilsAc.GetParameter(room, BuiltInParameter.ROOM_NAME);

                            if (parameter != null)
                            {
                                elementInfo.RoomName = parameter.AsString();
                            }

                            parameter = ParameterUtilsAc.GetParameter(room, BuiltInParameter.ROOM_NUMBER);

                            if (parameter != null)
                            {
                                elementInfo.RoomNumber = parameter.AsString();
                            }

                            // Area and perimeter come from the live room, not from the stored
                            // record, so CheckForDifference can compare them later.
                            GetRoomAreaAndPerimeter(room, ref elementInfo.RoomArea, ref elementInfo.RoomPerimeter);
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Here the element is the room side. The floor named in its record must exist and carry a
        /// record whose RoomId is this room. Area and perimeter are then read from the room element
        /// itself.
        /// </summary>
        internal static void CollectFloorInfo(ElementInfoCS elementInfo)
        {
            try
            {
                var info = GetInfoFromElement(elementInfo.Element);
                if (info != null)
                {
                    if (CollectorUtils.GetElement(elementInfo.Element.Document, info.FloorId) is Autodesk.Revit.DB.Floor floor)
                    {
                        var infoFloor = GetInfoFromElement(floor);

                        if (infoFloor != null && elementInfo.Element.Id.IntOrLong() == infoFloor.RoomId)
                        {
                            elementInfo.Floor = floor;

                            GetRoomAreaAndPerimeter(elementInfo.Element, ref elementInfo.RoomArea, ref elementInfo.RoomPerimeter);
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Compares the stored area and perimeter with the current values already placed in
        /// elementInfo. When the element has no record, info is null, the access throws, and the
        /// catch reports a difference.
        /// </summary>
        public static bool CheckForDifference(ElementInfoCS elementInfo)
        {
            var differenceExists = false;

            try
            {
                var info = GetInfoFromElement(elementInfo.Element);
                if (!info!.RoomArea.IsDoublesEqual(elementInfo.RoomArea) ||
                    !info.RoomPerimeter.IsDoublesEqual(elementInfo.RoomPerimeter))
                {
                    differenceExists = true;
                }
            }
            catch
            {
                differenceExists = true;
            }

            return differenceExists;
        }
    }

    /// <summary>
    /// These statics are mutable. All reads and writes depend on Persistance_GUID and
    /// Persistance_FieldName keeping the values used when the data was stored.
    /// </summary>
    public class SmartFloorsPersistance
    {
        //==========================================================================================
        // Persistance (guid and schema name...)
        //==========================================================================================
        public static string Persistance_SchemaName = "SmartFloorsDataSchema";
        public static string Persistance_FieldName = "SmartFloorsDataField";
        public static string Persistance_Documentation = "Schema for SmartFloors inserted floors by configuration";
        /// <summary>
        /// Schema.Lookup finds stored data only by this GUID, so data written under another GUID
        /// cannot be reached here.
        /// </summary>
        public static Guid Persistance_GUID = new Guid("{B36FD5E1-6A29-4B79-95D2-7B105A2BF06B}");

        //==========================================================================================
        // Create Schema
        //==========================================================================================
        private static Schema CreateSchema()
        {
            // Read and write access are public, so code outside this vendor can read and change
            // the stored map.
            SchemaBuilder builder = new SchemaBuilder(Persistance_GUID);

            // Schema Name
            builder.SetReadAccessLevel(AccessLevel.Public);
            builder.SetWriteAccessLevel(AccessLevel.Public);
            builder.SetVendorId("AGAC");
            builder.SetSchemaName(Persistance_SchemaName);
            if (Persistance_Documentation != null)
            {
                builder.SetDocumentation(Persistance_Documentation);
            }

            // Field
            //
            // Details:
            // Member type: IDictionary<string,string>
            // Datatype: string (.NET)
            // Key type: string (.NET)
            
            builder.AddMapField(Persistance_FieldName, typeof(string), typeof(string)).SetDocumentation(Persistance_Documentation);

            // Finish registers the schema for the session, so later Schema.Lookup calls with the
            // same GUID return it.
            return builder.Finish();
        }

        /// <summary>
        /// Returns null when the schema has not been registered yet or when the lookup throws.
        /// </summary>
        public static Schema? GetSchema()
        {
            try
            {
                return Schema.Lookup(Persistance_GUID);
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Looks up the schema first and builds it only when missing. Any exception, including one
        /// from CreateSchema, gives null, and InitPersistance then stores nothing.
        /// </summary>
        public static Schema? GetOrCreateSchema()
        {
            try
            {
                var schema = Schema.Lookup(Persistance_GUID);
                if (schema == null)
                {
                    schema = CreateSchema();
                }
                return schema;
            }
            catch (Exception) { }
            return null;
        }
    }

}
