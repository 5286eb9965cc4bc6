using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace AlvoNo.ElementUtils
{
    public static class FamilyInstanceExtentions
    {
        public static XYZ GetLocationPointPoint(this FamilyInstance instance)
        {
            return (instance.Location as LocationPoint)?.Point;
        }

        /// <summary>
        /// The opening's width and height: its type's (or its own) Width and Height parameters.
        /// Values not found leave the arguments as they were.
        /// </summary>
        public static void GetWidthAndHeight(this FamilyInstance instance, ref double width, ref double height)
        {
            Element type = instance.Document.GetElement(instance.GetTypeId());
            Parameter w = instance.get_Parameter(BuiltInParameter.FAMILY_WIDTH_PARAM) ?? type?.get_Parameter(BuiltInParameter.FAMILY_WIDTH_PARAM);
            Parameter h = instance.get_Parameter(BuiltInParameter.FAMILY_HEIGHT_PARAM) ?? type?.get_Parameter(BuiltInParameter.FAMILY_HEIGHT_PARAM);
            if (w != null)
            {
                width = w.AsDouble();
            }
            if (h != null)
            {
                height = h.AsDouble();
            }
        }

        public static Room GetWindowDoorRoomFrom(this FamilyInstance instance)
        {
            return instance.FromRoom;
        }

        public static Room GetWindowDoorRoomTo(this FamilyInstance instance)
        {
            return instance.ToRoom;
        }

        public static Room GetRoom(this FamilyInstance instance)
        {
            return instance.Room;
        }
    }
}
