using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;

namespace AlvoNo.ElementUtils
{
    /// <summary>
    /// Rooms and spaces: finding them at a point, matching their parameters, creating spaces for rooms.
    /// </summary>
    public static class SpatialElementUtils
    {
        /// <summary>
        /// The room at the point in the phase; when there is none in that phase (or in a linked
        /// document, whose phases differ), the room at the point in any phase.
        /// </summary>
        public static Room GetRoomAtPointWithPhasePriority(XYZ point, Document document, Phase phase, bool isLinked)
        {
            Room room = null;
            if (phase != null && !isLinked)
            {
                room = document.GetRoomAtPoint(point, phase);
            }
            return room ?? document.GetRoomAtPoint(point);
        }

        public static Space GetSpaceAtPointWithPhasePriority(XYZ point, Document document, Phase phase, bool isLinked)
        {
            Space space = null;
            if (phase != null && !isLinked)
            {
                space = document.GetSpaceAtPoint(point, phase);
            }
            return space ?? document.GetSpaceAtPoint(point);
        }

        /// <summary>
        /// The placed spaces of the document.
        /// </summary>
        public static List<Element> ExtractExistingSpaces(Document document)
        {
            return new FilteredElementCollector(document).OfClass(typeof(SpatialElement)).OfType<Space>().Where(s => s.Location != null).Cast<Element>().ToList();
        }

        /// <summary>
        /// A space at the point, of the room's phase when the document has a phase of that name.
        /// </summary>
        public static Space CreateSpaceByRoomPhase(Document document, Level level, UV point, Room room)
        {
            Phase roomPhase = PhaseUtils.GetPhase(room);
            Phase phase = roomPhase == null ? null : PhaseUtils.GetPhaseByNameFromDoc(roomPhase.Name, document);
            return phase == null ? document.Create.NewSpace(level, point) : document.Create.NewSpace(level, phase, point);
        }

        /// <summary>
        /// Copies the writable parameters of the source to the parameters of the same name of the
        /// target: always the name and the other built-in ones; the number, the offsets (limit and
        /// base) and the shared parameters only when asked for. The phase and the upper limit stay
        /// the target's own.
        /// </summary>
        public static void MatchSpaceRoomParameters(this Element source, Element target, bool copyNumber = false, bool copyOffsets = true, bool copySharedParameters = true)
        {
            if (source == null || target == null)
            {
                return;
            }
            foreach (Parameter parameter in source.GetOrderedParameters())
            {
                BuiltInParameter bip = parameter.Definition.BuiltInParameter;
                if (parameter.IsReadOnly || bip == BuiltInParameter.ROOM_PHASE_ID || bip == BuiltInParameter.ROOM_UPPER_LEVEL
                    || (!copyNumber && bip == BuiltInParameter.ROOM_NUMBER)
                    || (!copyOffsets && (bip == BuiltInParameter.ROOM_UPPER_OFFSET || bip == BuiltInParameter.ROOM_LOWER_OFFSET))
                    || (!copySharedParameters && parameter.IsShared))
                {
                    continue;
                }
                Parameter targetParameter = bip != BuiltInParameter.INVALID ? target.get_Parameter(bip) : target.LookupParameter(parameter.Definition.Name);
                if (targetParameter == null || targetParameter.IsReadOnly || targetParameter.StorageType != parameter.StorageType)
                {
                    continue;
                }
                switch (parameter.StorageType)
                {
                    case StorageType.Double: targetParameter.Set(parameter.AsDouble()); break;
                    case StorageType.Integer: targetParameter.Set(parameter.AsInteger()); break;
                    case StorageType.String: targetParameter.Set(parameter.AsString() ?? ""); break;
                    case StorageType.ElementId: targetParameter.Set(parameter.AsElementId()); break;
                }
            }
        }

        /// <summary>
        /// Whether the element is a placed, enclosed room, area or space (its area is not zero).
        /// </summary>
        public static bool AreNotZero(Element element)
        {
            return element is SpatialElement spatial && spatial.Area > 0.0001;
        }
    }
}
