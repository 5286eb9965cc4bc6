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
    public static class GeneralSmartFloorFuctions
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

        /// <summary>
        /// The element's shared parameter of that name, or null.
        /// </summary>
        public static Parameter GetSharedParameterFromElementByName(this Element element, string parameterName)
        {
            return AlvoNo.FloorPanelLayout.Functions.GeneralSmartFloorFuctions.GetSharedParameterFromElementByName(element, parameterName);
        }

        /// <summary>
        /// The floor type's thickness as the dialog shows it, in the document's length unit.
        /// </summary>
        public static string GetFloorThicness(Document document, FloorType floorType)
        {
            return AlvoNo.FloorPanelLayout.Functions.GeneralSmartFloorFuctions.GetFloorThicness(document, floorType);
        }

        /// <summary>
        /// Where a panel's void spacing goes: along the panel's third side (the joint to the next
        /// panel), from its corner on the base side, as long as the panel's outline reaches along
        /// that side. The spacing given is returned unchanged when the sides were not recognized.
        /// </summary>
        public static SpacingInformation VoidSpacingInsertionPreparation(Autodesk.Revit.Creation.Application appCreation, Autodesk.Revit.ApplicationServices.Application applicationServices, SpacingInformation spacingInformation, int boundarySegments, FloorLines floorLines)
        {
            if (floorLines == null || floorLines.thirdLine == null || boundarySegments < 3)
            {
                return spacingInformation;
            }
            var corners = new List<XYZ> { floorLines.firstPoint, floorLines.secondPoint, floorLines.thirdPoint, floorLines.fourthPoint, floorLines.fifthPoint }
                .Where(p => p != null).ToList();
            if (corners.Count == 0)
            {
                return spacingInformation;
            }
            XYZ start = floorLines.thirdLine.GetEndPoint(0);
            XYZ end = floorLines.thirdLine.GetEndPoint(1);
            XYZ baseCorner = floorLines.firstPoint ?? corners[0];
            XYZ position = start.DistanceTo(baseCorner) <= end.DistanceTo(baseCorner) ? start : end;
            double length = InsertVoidSpacing.GetLengthNumber(floorLines.thirdLine, corners, appCreation, applicationServices);
            return new SpacingInformation(position, length);
        }
    }
}
