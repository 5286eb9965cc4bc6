/*
 * Sets a floor's span direction from the direction of a given line.
 */
using Autodesk.Revit.DB;

namespace AlvoNo.Revit.SmartFloors.Functions
{
    public class SpanDirectionManager
    {
        internal static void SetSpanDirection(Autodesk.Revit.DB.Floor floor, Autodesk.Revit.DB.Line firstLine, Autodesk.Revit.DB.Document document)
        {
            SetSpanDirectionAngle(floor, firstLine, document);
        }

        private static void SetSpanDirectionAngle(Autodesk.Revit.DB.Floor floor, Autodesk.Revit.DB.Line firstLine, Autodesk.Revit.DB.Document document)
        {
            if (floor != null)
            {
                try
                {
                    Autodesk.Revit.DB.XYZ direction = firstLine.Direction;
                    // The angle runs counterclockwise about Z from the X axis, from 0 up to 2π; a
                    // line along +Y gives π/2. Any failure leaves the angle unchanged.
                    double angle = XYZ.BasisX.AngleOnPlaneTo(direction, XYZ.BasisZ);
                    floor.SpanDirectionAngle = angle;
                }
                catch
                {
                }
            }
        }
    }
}
