/*
 * Describes one end of a framing member as a Revit plane plus an EndLengthenType that records how
 * that end's length is set, with an optional settings container. An instance can be built from a
 * ready plane, from a normal and origin, or by offsetting a point along a normal.
 */
using AlvoNo.Revit.FramingExtensions4D.Classes.DataClasses.Opening;
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.FramingExtensions4D.Classes.Framing.Update.TopBottomPlates.Services.Miter
{
    public class EndLengthen
    {
        public readonly Plane Plane;

        public EndLengthenType LengthenType;
        public AdditionalSerializableSettingsBase Settings { get; set; }

        public EndLengthen(Plane plane, EndLengthenType lengthenType = EndLengthenType.AutoCalculatedFromProfile)
        {
            Plane = plane;
            LengthenType = lengthenType;
        }

        public EndLengthen(XYZ normal, XYZ origin, EndLengthenType lengthenType = EndLengthenType.AutoCalculatedFromProfile)
        {
            Plane = Plane.CreateByNormalAndOrigin(normal, origin);
            LengthenType = lengthenType;
        }

        public static EndLengthen CreateOrSetToPoint(EndLengthen endLengthen, XYZ origin, XYZ normal, double distance)
        {
            // The origin moves by distance along the normal. For example, origin (0,0,0), normal
            // (1,0,0) and distance 2 give a plane through (2,0,0). The normal is not normalized,
            // so a normal of length 3 would triple that offset.
            return new EndLengthen(normal, origin + normal * distance, EndLengthenType.ExternallyLengthenedByOtherElements);
        }

        public void SetSetting<T>(string key, T value)
        {
            // Settings starts as null, so the first stored value creates the container and later
            // calls add to that same instance.
            if (Settings == null)
            {
                Settings = new AdditionalSerializableSettingsBase();
            }
            Settings.SetSerializedSetting<T>(key, value);
        }
    }
}
